/*
 * Abstract base for the object that runs one graph node inside a shared flow context. It keeps the
 * node and context it was built with and reaches the running machine through that context. Reads
 * go through the machine's link lookup first and fall back to the node's own input port. Writes go
 * into the node's output ports. Control moves forward by asking the machine to activate a named
 * output. Subclasses supply Execute and may override the lifecycle hooks.
 */
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Mimedor.FlowGraph.Executor
{
    public abstract class FlowExecutor
    {
        private GraphNode                              _node;
        private FlowContext                            _context;
        /// <summary>
        /// A null token means the run cannot be cancelled; InvokeExecutor hands fromExecutor
        /// straight to its tick callback.
        /// </summary>
        public  abstract Task Execute(CancellationToken? token = null,FlowExecutor fromExecutor = null);
        
        public FlowExecutor(FlowContext context, GraphNode node)
        {
            _node    = node;
            _context = context;
        }

        /// <summary>
        /// The node's guid doubles as the executor id, and TryActive passes it to the machine.
        /// </summary>
        public string Id => _node.guid;

        public virtual string FlowType => _node.nodeType;

        protected FlowContext Context => _context;

        public GraphNode Node => _node;

        /// <summary>
        ///当FlowMachine实例化时调用，此事件发生在Start之前
        /// </summary>
        public virtual void Initialize()
        {
            
        }

        /// <summary>
        /// 任意节点执行开始时调用
        /// </summary>
        public virtual void Start()
        {
            
        }
        
        /// <summary>
        /// 整个流程图开始执行时调用,此事件发生在Start()之后
        /// </summary>
        public virtual void Ready()
        {
            
        }
        /// <summary>
        /// 通过端口任意连接关系时调用
        /// </summary>
        public virtual void LinkValue(string title, FlowExecutor executor = null)
        {
            
        }

        /// <summary>
        /// Returns true whenever the output port exists, even if its stored value is null; a
        /// missing title gives false and a null value.
        /// </summary>
        internal bool TryGetOutValue(string title, out ValueAsset o)
        {
            var output = _node.GetByOutputTitle(title);
            o = output?.value.value;
            return output != null;
        }
        /// <summary>
        /// 需要获取连接到端口(title)另一端的值
        /// </summary>
        /// <param name="title">端口标题</param>
        /// <returns></returns>
        public ValueAsset GetValue(string title)
        {
            
            // A value supplied through a link wins; a missing input title with no link yields
            // null.
            if (!Context.Machine.TryToLinkValue(this, title, out var asset))
            {
                //没有连接默认选择此节点输入值
                return _node.GetByInputTitle(title)?.value.value;
            }
            return asset;
        }
        
        /// <summary>
        /// 设置输出端口(title)的值
        /// </summary>
        /// <param name="title">端口标题</param>
        /// <returns></returns>
        public object SetValue(string title,object value)
        {
            // A missing title returns null, which cannot be told apart from successfully setting a
            // null value.
            var output = _node.GetByOutputTitle(title);
            if (output != null)
            {
                output.value.value.SetValue(value);
                return value;
            }
            Debug.LogWarning(" title:"+title+" no found in outputs");
            return null;
        }
        
        protected async Task NextTitle(string title ,CancellationToken? token = null)
        {
            // Awaits the machine's activation of whatever hangs off this output title.
            await _context.Machine.ActiveTitle(this, title,token);
        }
        
        public bool TryActive()
        {
            // Nothing is activated while the machine reports it is not complete, and the caller
            // gets false.
            if (!_context.Machine.IsComplete)
            {
                return false;
            }
            
            _context.Machine.Active(Id);
            return true;
        }
        /// <summary>
        /// 执行完毕，或中断时调用，发生异常也会调用
        /// </summary>
        public virtual void Stop() { }
    }
}
