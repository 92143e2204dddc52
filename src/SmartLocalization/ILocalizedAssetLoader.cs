using UnityEngine;

namespace SmartLocalization
{
    /// <summary>
    /// Defines methods for loading a localized asset.
    /// </summary>
    internal interface ILocalizedAssetLoader
    {
        /// <summary>
        /// Loads an asset at the specified language code.
        /// </summary>
        /// <typeparam name="T">The localized asset type.</typeparam>
        /// <param name="assetKey">The key of the asset</param>
        /// <param name="languageCode">The language code.</param>
        /// <returns>The loaded asset.</returns>
        T LoadAsset<T>(string assetKey, string languageCode) where T : UnityEngine.Object;
    }
}
