/*
 * Looks up resources by key in the application resources, a page's own resources or merged
 * dictionaries. The generic Get searches merged dictionaries recursively to any depth, while the
 * non-generic Get checks only one level. A missing key gives default(T) or null instead of
 * throwing, but a found value of the wrong type throws InvalidCastException.
 */
using System;
using System.Linq;
using Talteto.Models.Shared;
using Xamarin.Forms;

namespace Talteto.Shared.Helpers
{
    public static class ResourceFinder
    {
        public static T Get<T>(string resourceName)
        {

            if (Application.Current.Resources.ContainsKey(resourceName))
            {
                return (T)Application.Current.Resources.FirstOrDefault(x => x.Key == resourceName).Value;
            }

            //Interate the other merged dictionaries
            return RecurseMergedDictionaries<T>(Application.Current.Resources, resourceName);
        }

        public static T GetLocalResource<T>(Xamarin.Forms.Page currentPage, string resourceName)
        {
            if (currentPage.Resources.ContainsKey(resourceName))
            {
                return (T)currentPage.Resources.FirstOrDefault(x => x.Key == resourceName).Value;
            }

            // Only the page's own dictionary is searched; there is no fallback to application
            // resources.
            return default(T);
        }

        /// <summary>
        /// Gets the resource
        /// </summary>
        /// <param name="resourceName">Resource name.</param>
        public static object Get(string resourceName)
        {

            if (Application.Current.Resources.ContainsKey(resourceName))
            {
                return Application.Current.Resources.FirstOrDefault(x => x.Key == resourceName).Value;
            }

            //Interate the other merged dictionaries
            foreach (ResourceDictionary dict in Application.Current.Resources.MergedDictionaries)
            {
                if (dict.ContainsKey(resourceName))
                {
                    return dict.FirstOrDefault(x => x.Key == resourceName).Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Recursively iterates through all merged resources
        /// </summary>
        /// <returns>The merged dictionaries.</returns>
        /// <param name="dict">Dict.</param>
        /// <param name="key">Key.</param>
        public static T RecurseMergedDictionaries<T>(ResourceDictionary dict, string key)
        {
            // A null dictionary yields default(T).
            if (dict != null)
            {
                if (dict.ContainsKey(key))
                {
                    var found = dict.FirstOrDefault(x => x.Key == key);
                    return (T)found.Value;
                }

                // The search is depth-first in MergedDictionaries order, and the first match wins.
                foreach (ResourceDictionary mergedDict in dict.MergedDictionaries)
                {
                    T findResource = RecurseMergedDictionaries<T>(mergedDict, key);
                    // A found value equal to default(T), such as a stored 0 for int or null, looks
                    // the same as a miss, so the search moves on to the next dictionary.
                    if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(findResource, default(T)))
                    {
                        return findResource;
                    }
                }
            }
            return default(T);
        }
    }
}
