/*
 * Stores string tags and a custom value on a GameObject; the value present at Awake is kept so
 * ResetCustomValue can undo later SetCustomValue calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mimedor.TCreatorConvert {
    public class UITag : MonoBehaviour {
        public List<string> tags;
        public string objectId;

        public string customValue;

        /// <summary>
        /// This snapshot is taken in Awake; if Awake has not run, ResetCustomValue sets customValue
        /// to null.
        /// </summary>
        string _initialCustomValue;

        public object UserData;

        public bool AddTag(string flag) {
            if (tags == null) {
                tags = new List<string>();
            }
            // Duplicates are not checked, so the same flag can be stored twice.
            tags.Add(flag);
            return true;
        }

        void Awake() {
            _initialCustomValue = customValue;
        }

        public bool HaveTag(string flag) {
            if (tags == null || tags.Count == 0) {
                return false;
            }
            return tags.Contains(flag);
        }

        public void SetCustomValue(string value) {
            this.customValue = value;
        }

        public void ResetCustomValue() {
            this.customValue = _initialCustomValue;
        }
    }

}
