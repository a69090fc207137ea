/*
 * Freezes the cue list as a picture. It renders the Content layer through the canvas camera into a
 * render texture, shows that in a RawImage sized to the canvas, and hides the live list.
 * SwitchContentBack hides the image and shows the list again.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.Modules.Shop.CueShop;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
  public class ReplaceContentWithScreenShot : StrangeBehaviour
  {
    [SerializeField]
    private CreateCuesList CreateCuesList;

    [SerializeField]
    private RawImage image;

    private Canvas canvas;
    private RenderTexture renderTexture;
 
    private void RenderToTexture()
    {
      // Only the first call renders; later calls reuse that texture, so changes to the list made
      // afterwards are not shown.
      if (renderTexture == null)
      {
        canvas = GetComponentInParent<Canvas>();
        // Moves the whole cue list onto the Content layer so that the masked render below contains
        // only it.
        LayerHelper.SetLayerRecursively(CreateCuesList.gameObject, LayerMask.NameToLayer("Content"));

        Camera camera = canvas.worldCamera;

        // Culling mask and clear flags are saved here and restored after the render, so the camera
        // resumes its usual drawing.
        int mask = camera.cullingMask;
        CameraClearFlags clear = camera.clearFlags;

        // The texture matches the camera's pixel size and has no depth buffer.
        renderTexture = new RenderTexture(camera.pixelWidth, camera.pixelHeight, 0);

        camera.cullingMask = 1 << LayerMask.NameToLayer("Content");
        camera.clearFlags = CameraClearFlags.SolidColor;
        // Clearing to transparent lets whatever lies behind the RawImage show through the empty
        // areas.
        camera.backgroundColor = new UnityEngine.Color(0, 0, 0, 0);

        camera.targetTexture = renderTexture;
        camera.Render();
        camera.targetTexture = null;

        camera.cullingMask = mask;
        camera.clearFlags = clear;
      }
    }

    public void ReplaceContent()
    {
      RenderToTexture();
      image.texture = renderTexture;
      // The image is then sized to the canvas pixel rect divided by scaleFactor, which is canvas
      // units; for example, 1920 px at scale 2 gives 960.
      image.enabled = true;
      ((RectTransform)image.transform).sizeDelta = new UnityEngine.Vector2(canvas.pixelRect.width / canvas.scaleFactor , canvas.pixelRect.height / canvas.scaleFactor);

      // Centres the image on the canvas in x and y while keeping its own z.
      image.transform.position = new UnityEngine.Vector3(canvas.transform.position.x, canvas.transform.position.y, image.transform.position.z);
      CreateCuesList.Instantiated.SetActive(false);
    }

    public void SwitchContentBack()
    {
      image.enabled = false;
      CreateCuesList.Instantiated.SetActive(true);
    }
  }
}
