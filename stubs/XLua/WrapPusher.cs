// Stands in for XLua's generated WrapPusher: the typed pushers the wraps call (values go to Lua boxed in userdata).
using System;

namespace XLua
{
    public partial class ObjectTranslator
    {
        public void PushUnityEngineVector3(IntPtr L, UnityEngine.Vector3 v) => Push(L, v);

        public void PushDynamicBoneFreezeAxis(IntPtr L, DynamicBone.FreezeAxis v) => Push(L, v);

        public void PushDynamicBoneUpdateMode(IntPtr L, DynamicBone.UpdateMode v) => Push(L, v);

        public void PushDynamicBoneColliderBaseBound(IntPtr L, DynamicBoneColliderBase.Bound v) => Push(L, v);

        public void PushDynamicBoneColliderBaseDirection(IntPtr L, DynamicBoneColliderBase.Direction v) => Push(L, v);
    }
}
