/*
 * Contract for finding Unity assets by name. It can check whether an asset exists, load one at
 * once, or load one asynchronously through a success or failure callback.
 */
using System;

namespace Assets.Scripts.Billiards.App.Services.Assets
{
    public interface IAssetsRepository
    {
        bool AssetExists(string name);
        T GetByName<T>(string name) where T : UnityEngine.Object;
        void GetByNameAsync<T>(string name, Action<T> successCallback, Action failureCallback) where T : UnityEngine.Object;
    }
}
