/*
 * Provides the static SetSegment entry point, which GameEvents calls with the current story's
 * name. The component also has private Start, CheckTags and TagsReceived hooks.
 */
using StoryGame.Management;

using System.Collections.Generic;

using UnityEngine;
namespace App.Notifications
{
    public class NotificationsManager : MonoBehaviour
    {
        
        private void Start()
        {
        }

        private void CheckTags()
        {
        }


        private void TagsReceived(Dictionary<string, object> tags)
        {
            if (tags.Count == 0)
            {
            }
        }


        public static void SetSegment(string segment)
        {
        }

    }
}
