/*
 * ScriptableObject that can be created from the editor's asset menu as avatar.asset. It holds
 * references to an avatar root plus left-hand, right-hand and body accessory objects.
 */
using System;
using UnityEngine;

namespace Mimedor.TB.Components.Assets
{
    [CreateAssetMenu(
         fileName = "avatar.asset",
         menuName = "Avatar Asset",
         order = 0)]
    [Serializable]
    public class CharacterAvatar : ScriptableObject
    {
        public GameObject leftHand;
        public GameObject rightHand;
        public GameObject bodyAccessory;
        public GameObject avatarRoot;
    }
}
