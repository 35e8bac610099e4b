/*
 * Exposes Mimedor.FlowGraph.GraphNodeAsset to Lua through xLua: __Register fills the object
 * metatable with eleven instance methods plus getters and setters for three fields, then registers
 * a class table whose constructor is __CreateInstance. Every callback follows the same path: look
 * up the ObjectTranslator for the Lua state, read the target object from stack slot 1 and
 * arguments from the slots after it, call the C# member, push any results, and return how many
 * values were pushed. Any C# exception thrown along the way is caught and turned into a Lua error
 * carrying the exception text, so Lua code sees a normal error instead of a crash.
 */
using System;
using XLua;
using UnityEngine;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Static-only binding class; nothing here holds state between calls, since each callback
    /// recovers the translator and target object from the Lua state it is given.
    /// </summary>
    public class MimedorFlowGraphGraphNodeAssetWrap 
    {
		/// <summary>
		/// Registration entry point; the object-side registration must be opened and closed before
		/// the class-side registration begins, which is the order followed here.
		/// </summary>
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Mimedor.FlowGraph.GraphNodeAsset);
			// The counts passed here are 0 metamethods, 11 methods, 3 getters and 3 setters,
			// matching the registrations below; adding or removing a bound member means updating
			// these numbers too.
			Utils.BeginObjectRegister(type, L, translator, 0, 11, 3, 3, -1);
			
			// Each string is the key Lua code uses after a colon, e.g. asset:AddNode(node), and
			// maps to the static callback beside it.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddNode", _m_AddNode);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddLink", _m_AddLink);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveEntity", _m_RemoveEntity);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveLink", _m_RemoveLink);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "TryFindLinkWithToIdAndTitle", _m_TryFindLinkWithToIdAndTitle);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "TryFindLinkWithFromIdAndTitle", _m_TryFindLinkWithFromIdAndTitle);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddFlowLink", _m_AddFlowLink);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetNodeById", _m_GetNodeById);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetLinkById", _m_GetLinkById);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetNodesByType", _m_GetNodesByType);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RefreshLinkIdIfEmpty", _m_RefreshLinkIdIfEmpty);
			
			
			// Getters and setters are registered under the same field names, so reading
			// asset.links in Lua runs _g_get_links while assigning asset.links = x runs
			// _s_set_links.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "enterEntity", _g_get_enterEntity);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "entities", _g_get_entities);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "links", _g_get_links);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "enterEntity", _s_set_enterEntity);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "entities", _s_set_entities);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "links", _s_set_links);
            
			// No extra custom functions are supplied for the object tables, so only the members
			// registered above are visible on instances.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance becomes the constructor invoked when Lua calls the class table; no
		    // static members are registered between this call and EndClassRegister.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			
			
			Utils.EndClassRegister(type, L, translator);
        }

		/// <summary>
		/// The attribute lets the static method be handed to native Lua as a C function pointer on
		/// ahead-of-time compiled platforms; each callback below carries it for the same reason.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // Only the parameterless constructor is bound: the call must leave exactly one
                // value on the stack, and any other count skips this branch and reaches the
                // invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    Mimedor.FlowGraph.GraphNodeAsset gen_ret = new Mimedor.FlowGraph.GraphNodeAsset();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // luaL_error raises the Lua error itself, so the returned value only satisfies the
                // C# signature.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Mimedor.FlowGraph.GraphNodeAsset constructor!");
            
        }
        
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_AddNode(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    // Slot 1 holds the instance because Lua method calls use colon syntax; the cast
			    // throws if slot 1 holds a different type, and that exception lands in the catch
			    // below.
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 to a GraphNode; a value of the wrong type makes the
                // cast fail and becomes a Lua error.
                Mimedor.FlowGraph.GraphNode _newNode = (Mimedor.FlowGraph.GraphNode)translator.GetObject(L, 2, typeof(Mimedor.FlowGraph.GraphNode));
            
            
                gen_to_be_invoked.AddNode( _newNode );
            
            
            
            // AddNode returns nothing to Lua, so zero results are reported.
            return 0;
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_AddLink(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // The LinkType enum is read from slot 2 through the translator's typed Get, not as
                // a plain number or string.
                Mimedor.FlowGraph.LinkEdge.LinkType type;translator.Get(L, 2, out type);
                // The Lua arguments map in order to from, fromOutputTitle, to and toInputTitle in
                // slots 3 to 6, e.g. asset:AddLink(t, "n1", "out", "n2", "in").
                string from = LuaAPI.lua_tostring(L, 3);
                string fromOutputTitle = LuaAPI.lua_tostring(L, 4);
                string to = LuaAPI.lua_tostring(L, 5);
                string toInputTitle = LuaAPI.lua_tostring(L, 6);
                
                    // Whatever AddLink returns is pushed as the single Lua result.
                    var gen_ret = gen_to_be_invoked.AddLink( type, from, fromOutputTitle, to, toInputTitle );
                    translator.Push(L, gen_ret);
                return 1;
            
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RemoveEntity(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // The node to remove comes from slot 2 and is converted with the same GetObject
                // path used by AddNode.
                Mimedor.FlowGraph.GraphNode entity = (Mimedor.FlowGraph.GraphNode)translator.GetObject(L, 2, typeof(Mimedor.FlowGraph.GraphNode));
            
            
                gen_to_be_invoked.RemoveEntity( entity );
            
            
            
            return 0;
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RemoveLink(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // The edge is converted from slot 2 as a LinkEdge; passing a node here fails the
                // cast and raises a Lua error.
                Mimedor.FlowGraph.LinkEdge link = (Mimedor.FlowGraph.LinkEdge)translator.GetObject(L, 2, typeof(Mimedor.FlowGraph.LinkEdge));
            
            
                gen_to_be_invoked.RemoveLink( link );
            
            
            
            return 0;
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_TryFindLinkWithToIdAndTitle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                string toId = LuaAPI.lua_tostring(L, 2);
                string toInputTitle = LuaAPI.lua_tostring(L, 3);
                // The C# out parameter becomes a second Lua return value instead of an argument.
                Mimedor.FlowGraph.LinkEdge link;
                
                    // Lua receives two results in order, the found flag and then the link, e.g.
                    // local ok, link = asset:TryFindLinkWithToIdAndTitle("n2", "in").
                    var gen_ret = gen_to_be_invoked.TryFindLinkWithToIdAndTitle( toId, toInputTitle, out link );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                
                    // The link is pushed whether or not the search succeeded, so Lua code should
                    // test the flag before using it.
                    translator.Push(L, link);
                        
                
                
                
                return 2;
            
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_TryFindLinkWithFromIdAndTitle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                string fromId = LuaAPI.lua_tostring(L, 2);
                string fromOutputTitle = LuaAPI.lua_tostring(L, 3);
                Mimedor.FlowGraph.LinkEdge link;
                
                    // Same two-result shape as the to-side search, matched here on the source id
                    // and output title instead.
                    var gen_ret = gen_to_be_invoked.TryFindLinkWithFromIdAndTitle( fromId, fromOutputTitle, out link );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                
                    translator.Push(L, link);
                        
                
                
                
                return 2;
            
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_AddFlowLink(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
            
            
            
                // The stack count includes the instance in slot 1, so 4 means three Lua arguments
                // and 3 means two; this count picks the overload.
                int gen_param_count = LuaAPI.lua_gettop(L);
                
                // Each argument must be nil or a true Lua string; lua_type is checked strictly, so
                // a number such as 5 does not match even though Lua could convert it. Example:
                // asset:AddFlowLink("a", "b", "t") gives 4 stack values and takes this
                // three-argument branch.
                if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING))
                {
                    string input = LuaAPI.lua_tostring(L, 2);
                    string output = LuaAPI.lua_tostring(L, 3);
                    string title = LuaAPI.lua_tostring(L, 4);
                    
                        var gen_ret = gen_to_be_invoked.AddFlowLink( input, output, title );
                        translator.Push(L, gen_ret);
                        return 1;
                    
                }
                // With only input and output given, the two-argument overload is chosen and title
                // is left to the C# method's own handling.
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING))
                {
                    string input = LuaAPI.lua_tostring(L, 2);
                    string output = LuaAPI.lua_tostring(L, 3);
                    
                        var gen_ret = gen_to_be_invoked.AddFlowLink( input, output );
                        translator.Push(L, gen_ret);
                        return 1;
                    
                }
                
            
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
            // Reached when neither overload matches, e.g. one argument, four arguments, or a table
            // in any argument slot.
            return LuaAPI.luaL_error(L, "invalid arguments to Mimedor.FlowGraph.GraphNodeAsset.AddFlowLink!");
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetNodeById(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // The id is read from slot 2 as a string and passed unchanged to the lookup; its
                // result, whatever it is, goes back as the single Lua value.
                string id = LuaAPI.lua_tostring(L, 2);
                
                    var gen_ret = gen_to_be_invoked.GetNodeById( id );
                    translator.Push(L, gen_ret);
                
                
                
                return 1;
            
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetLinkById(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                string id = LuaAPI.lua_tostring(L, 2);
                
                    // Mirrors GetNodeById but searches links; the pushed value is exactly what
                    // GetLinkById returned.
                    var gen_ret = gen_to_be_invoked.GetLinkById( id );
                    translator.Push(L, gen_ret);
                
                
                
                return 1;
            
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetNodesByType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // The type name is a string from slot 2, not a C# Type object, and is passed
                // straight to GetNodesByType.
                string typeName = LuaAPI.lua_tostring(L, 2);
                
                    var gen_ret = gen_to_be_invoked.GetNodesByType( typeName );
                    // The collection returned by GetNodesByType is pushed as one Lua value.
                    translator.Push(L, gen_ret);
                
                
                
                return 1;
            
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RefreshLinkIdIfEmpty(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
            
            
                // Takes no arguments beyond the instance and pushes nothing back.
                gen_to_be_invoked.RefreshLinkIdIfEmpty(  );
            
            
            
            return 0;
        } catch(System.Exception gen_e) {
            return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
        }
        }
        
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_enterEntity(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // The field is pushed as a Lua string.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.enterEntity);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The count is returned after the try block; the catch path exits earlier through
            // luaL_error.
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_entities(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // The list object itself is pushed, so Lua sees the C# List rather than a Lua
                // table built from it.
                translator.Push(L, gen_to_be_invoked.entities);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_links(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // Pushed the same way as entities, so Lua works with the C# list of LinkEdge
                // values.
                translator.Push(L, gen_to_be_invoked.links);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_enterEntity(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // For a setter the instance is in slot 1 and the assigned value in slot 2; nothing
                // is pushed back.
                gen_to_be_invoked.enterEntity = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_entities(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // The assigned value must convert to List<GraphNode>; a Lua table or other type
                // that does not make the cast fails and becomes a Lua error, leaving the field
                // unchanged.
                gen_to_be_invoked.entities = (System.Collections.Generic.List<Mimedor.FlowGraph.GraphNode>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Mimedor.FlowGraph.GraphNode>));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_links(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Mimedor.FlowGraph.GraphNodeAsset gen_to_be_invoked = (Mimedor.FlowGraph.GraphNodeAsset)translator.FastGetCSObj(L, 1);
                // Replaces the whole links list with the converted value; the same cast rule as
                // the entities setter applies.
                gen_to_be_invoked.links = (System.Collections.Generic.List<Mimedor.FlowGraph.LinkEdge>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Mimedor.FlowGraph.LinkEdge>));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
