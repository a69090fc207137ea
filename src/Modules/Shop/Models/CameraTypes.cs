/*
 * Types of camera, and the object name for each: SHOP and PROFILE have their own names, and any
 * other value gives Main Camera.
 */
namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public enum CameraTypes
    {
        MAIN,
        SHOP,
        PROFILE
    }

    public static class CameraTypesHelper
    {
        public static string GetName(this CameraTypes type)
        {
            switch (type)
            {
                case CameraTypes.SHOP:
                    return "ShopCamera";
                case CameraTypes.PROFILE:
                    return "ProfileCamera";
            }

            return "Main Camera";
        }
    }
}
