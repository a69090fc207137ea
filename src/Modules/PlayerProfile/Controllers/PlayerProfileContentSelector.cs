/*
 * Picks, at Start, which profile prefab the content switcher will use: the wide layout when the
 * screen is classified WIDER, the narrow one otherwise. It only overwrites the MyProfile field, so
 * it affects PrepareMyProfile calls made after it runs.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
  public class PlayerProfileContentSelector : StrangeBehaviour
  {
    [SerializeField]
    private GameObject MyProfileNarrow;
    [SerializeField]
    private GameObject MyProfileWide;
    [SerializeField]
    private PlayerProfileChangeContent Content;

    [Inject]
    public ScreenDataModel ScreenDataModel { get; set; }

    protected override void Start()
    {
      Content.MyProfile = ScreenDataModel.ScreenWidthClassification == ScreenWidthClassification.WIDER ? MyProfileWide : MyProfileNarrow;
    }
  }
}
