/*
 * Builds one chat button per configured message when the component starts. Each button is parented
 * under this object, and every Image and Text inside it gets the shared material. From then on,
 * each frame writes the world corners of a separate RectTransform into the child graphics'
 * materials as two clip vectors for the shader.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
    public class SelectMessageButtonsSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject buttonPrefab;
        [SerializeField]
        private List<string> Messages;
        [SerializeField]
        private Material material;
        [SerializeField]
        private RectTransform shaderRectTransform;

        public void Start()
        {
            foreach(string message in Messages)
            {
                GameObject buttonObject = Instantiate(buttonPrefab);
                // The prefab must carry a SelectMessageButton on its root object, because
                // GetComponent does not search children.
                SelectMessageButton button = buttonObject.GetComponent<SelectMessageButton>();
                button.MessageToSend = message;
                // Passing false keeps the prefab's local layout relative to the new parent instead
                // of preserving its world position.
                buttonObject.transform.SetParent(transform, false);

                var images = buttonObject.GetComponentsInChildren<Image>();
                foreach (var img in images)
                {
                    img.material = material;
                }

                var texts = buttonObject.GetComponentsInChildren<Text>();
                foreach (var text in texts)
                {
                    text.material = material;
                }
            }
            // Called once right after spawning, so the clip values are set before the first
            // Update.
            SetShaderConstants();
        }

        private void SetShaderConstants()
        {
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right in that order,
            // so index 0 below is the bottom-left corner and index 2 the top-right.
            var worldCorners = new Vector3[4];
            shaderRectTransform.GetWorldCorners(worldCorners);
            // Searches every Image under this object, not only the spawned buttons.
            var images = GetComponentsInChildren<Image>();
            foreach (var img in images)
            {

                img.material.SetVector("_ClipRectLeftTop", new Vector2(worldCorners[0].x, worldCorners[0].y));
                img.material.SetVector("_ClipRectRightBottom", new Vector2(worldCorners[2].x, worldCorners[2].y));

            }
            var texts = GetComponentsInChildren<Text>();
            foreach (var text in texts)
            {

                text.material.SetVector("_ClipRectLeftTop", new Vector2(worldCorners[0].x, worldCorners[0].y));
                text.material.SetVector("_ClipRectRightBottom", new Vector2(worldCorners[2].x, worldCorners[2].y));

            }
        }

        /// <summary>
        /// Repeated every frame so the vectors follow the clip rectangle if it moves or resizes.
        /// </summary>
        public void Update()
        {
            SetShaderConstants();
        }
    }
}
