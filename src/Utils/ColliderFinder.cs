/*
 * Screen-touch raycast helpers: they turn a screen position into a ray from Camera.main, cast it
 * through every collider it hits, and pick one hit by component type or by tag.
 */
using UnityEngine;

namespace Utils
{
    public static class ColliderFinder
    {
        /// <summary>
        /// Throws away the chosen hit and returns only its component.
        /// </summary>
        public static T FindCollidedControl<T>(Vector2 touchPos) where T : Component
        {
            Ray ray = Camera.main.ScreenPointToRay(touchPos);
            return FindCollidedControl<T>(Physics.RaycastAll(ray, Mathf.Infinity), out _);
        }

        /// <summary>
        /// Keeps the nearest hit whose collider object carries a T. Returns null, with a default
        /// focusHit, when no hit matches.
        /// </summary>
        public static T FindCollidedControl<T>(RaycastHit[] hits, out RaycastHit focusHit) where T : Component
        {
            focusHit = new RaycastHit();
            T foundControl = null;
            float minimalDistance = Mathf.Infinity;

            for (var i = 0; i < hits.Length; ++i)
            {
                RaycastHit hit = hits[i];
                T foundColl = hit.collider.transform.GetComponent<T>();

                // The strict comparison keeps the earlier hit on a tie; for two hits both at 3.0,
                // the first one wins.
                if (foundColl != null && minimalDistance > hit.distance)
                {
                    foundControl = foundColl;
                    minimalDistance = hit.distance;
                    focusHit = hit;
                }
            }

            return foundControl;
        }

        public static GameObject FindCollidedObjectByTag(Vector2 touchPos, string tag)
        {
            Ray ray = Camera.main.ScreenPointToRay(touchPos);
            RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity);

            // Return first occurence, assuming all raycast objects are at the same plane
            for (var i = 0; i < hits.Length; ++i)
            {
                RaycastHit hit = hits[i];
                if(hit.collider.CompareTag(tag))
                {
                    return hit.collider.gameObject;
                }
            }
            return null;
        }
    }
}
