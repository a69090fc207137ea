/*
 * Hands either the shared local-player model or the shared opponent model to the ISetPlayerModel
 * component of a spawned object, chosen by the serialized isPlayer flag. Each call also fixes the
 * IsPlayer flags of both injected models. The avatar controller relies on those flags to match
 * concede signals and to limit low-time alerts. The spawned object must carry an ISetPlayerModel
 * component.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation
{
    public class PlayerInformationModelSelector : StrangeBehaviour, IInitializer
    {
        [SerializeField]
        private bool isPlayer;

        [Inject("PlayerAvatarModel")]
        public PlayerInformationModel PlayerAvatarModel { get; set; }

        [Inject("OpponentAvatarModel")]
        public PlayerInformationModel OpponentAvatarModel { get; set; }
        public int InitializeOrder { get; set; }

        public void Initialize(GameObject spawnedObject)
        {
            ISetPlayerModel setter = spawnedObject.GetComponent<ISetPlayerModel>();

            PlayerAvatarModel.IsPlayer = true;
            OpponentAvatarModel.IsPlayer = false;

            if (isPlayer)
            {
                setter.Model = PlayerAvatarModel;    
            }
            else
            {
                setter.Model = OpponentAvatarModel;
            }
        }
    }
}
