/*
 * Replaces the profile content with a screenshot whenever ProfileContentChange is dispatched,
 * which happens at the start of each fade-out, but only while this object is active in the
 * hierarchy.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{

  public class PlayerProfileReplaceContent : StrangeBehaviour
  {
    [SerializeField]
    private ReplaceContentWithScreenShot ContentReplacer;

    [Inject]
    public ProfileContentChange ProfileContentChange { get; set; }

    protected override void Start()
    {
      base.Start();
      ProfileContentChange.AddListener(replaceContent);
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();
      // Unsubscribes only when the signal property was injected.
      if (ProfileContentChange != null)
        ProfileContentChange.RemoveListener(replaceContent);
    }

    public void replaceContent()
    {
      if (gameObject.activeInHierarchy)
      {
        ContentReplacer.ReplaceContent();
      }
    }
    
  }
}
