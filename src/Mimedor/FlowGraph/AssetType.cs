/*
 * Enumerates the kinds of value a flow graph works with, plus flow control.
 */
namespace Mimedor.FlowGraph
{
    public enum AssetType
    {
        Flow=-1,
        Int=0,
        Float=1,
        String=2,
        Boolean=3,
        AssetAddress=4,
        GameObject=5,
        Scene=6,
        /// <summary>
        /// Members without an explicit value continue counting from 6, so Vector3 is 7, Texture is
        /// 8 and AudioClip is 9.
        /// </summary>
        Vector3,
        Texture,
        AudioClip,
        AnchorObject = 998,

    }
}
