/*
 * Gives global access to the scene's AdvertsPlugin and UnityAdsController. Each getter finds its
 * object lazily with FindObjectOfType on first use and caches it. If no such object exists, the
 * getter returns null.
 */
using UnityEngine;

public static class Adverts
{
    private static AdvertsPlugin advertsPlugin;
    private static UnityAdsController unityAdsController;

    public static AdvertsPlugin AdvertsPlugin
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed cached object as null, which
            // triggers a fresh search.
            if (advertsPlugin == null)
            {
                advertsPlugin = Object.FindObjectOfType<AdvertsPlugin>();
            }
            return advertsPlugin;
        }
        private set
        {
            advertsPlugin = value;
        }
    }

    public static UnityAdsController UnityAdsController
    {
        get
        {
            if (unityAdsController == null)
            {
                unityAdsController = Object.FindObjectOfType<UnityAdsController>();
            }
            return unityAdsController; 
        }
        private set 
        {
            unityAdsController = value; 
        }
    }
}
