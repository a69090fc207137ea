/*
 * Captures several canvases into one screen-sized render texture, rendering their cameras in
 * ascending depth order so higher-depth cameras draw over lower ones. It then shows that texture
 * in a RawImage and deactivates the canvases; SwitchContentBack hides the image and reactivates
 * them. The texture is created and rendered only once.
 */
using System.Linq;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
  public class ReplaceContentWithScreenShotNew : StrangeBehaviour
  {

    [SerializeField]
    private Canvas[] objectsToRender;

    [SerializeField]
    private RawImage image;

    private RenderTexture renderTexture;

    private void RenderToTexture()
    {
      if (renderTexture == null)
      {
        renderTexture = new RenderTexture(Screen.width, Screen.height, 0);
        
        var sortedList = objectsToRender.ToList();
        // Sorting a copy leaves the serialized array order intact; each canvas needs a
        // worldCamera.
        sortedList.Sort((x, y) => x.worldCamera.depth.CompareTo(y.worldCamera.depth));

        foreach (var canvas in sortedList)
        {
          Camera camera = canvas.worldCamera;

          int mask = camera.cullingMask;
          CameraClearFlags clear = camera.clearFlags;

          // Every camera renders into the same texture with its own mask and clear flags, so later
          // cameras layer over earlier ones unless they clear it.
          camera.targetTexture = renderTexture;
          camera.Render();
          camera.targetTexture = null;

          camera.cullingMask = mask;
          camera.clearFlags = clear;
        }
      }
    }

    public void ReplaceContent()
    {
      RenderToTexture();
      image.texture = renderTexture;
      image.enabled = true;

      foreach (var objectToRender in objectsToRender)
      {
        objectToRender.gameObject.SetActive(false);
      }
    }

    public void SwitchContentBack()
    {
      image.enabled = false;
      foreach (var objectToRender in objectsToRender)
      {
        objectToRender.gameObject.SetActive(true);
      }
    }
  }
}
