using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace draterex.tests.pp
{
    /// <summary>
    /// Test fake of an Office stand-in interface: property gets and sets use Values, event handlers
    /// added by the code are kept so the test can raise the event, other methods answer from Values
    /// by their name (a delegate there is called with the call's arguments, an omitted one as null).
    /// </summary>
    class ComFake : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        ComFake(Type type) : base(type) { }

        public static T Of<T>(params (string name, object value)[] values)
        {
            var fake = new ComFake(typeof(T));
            foreach (var (name, value) in values) fake.Values[name] = value;
            return (T)fake.GetTransparentProxy();
        }

        public static ComFake Get(object proxy) => (ComFake)RemotingServices.GetRealProxy(proxy);

        /// <summary>Raises an event the code subscribed to; ref arguments come back in args.</summary>
        public static object[] Raise(object proxy, string eventName, params object[] args)
        {
            ((Delegate)Get(proxy).Values[eventName]).DynamicInvoke(args);
            return args;
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var name = call.MethodName;
            Values.TryGetValue(name.Substring(name.IndexOf('_') + 1), out object ret);
            if (name.StartsWith("add_"))
                Values[name.Substring(4)] = Delegate.Combine(ret as Delegate, (Delegate)call.Args[0]);
            else if (name.StartsWith("remove_"))
                Values[name.Substring(7)] = Delegate.Remove(ret as Delegate, (Delegate)call.Args[0]);
            else if (name.StartsWith("set_"))
                Values[name.Substring(4)] = call.Args[call.ArgCount - 1];
            else if (ret is Delegate answer)
                try { ret = answer.DynamicInvoke(Array.ConvertAll(call.Args, a => a is Missing ? null : a)); }
                catch (TargetInvocationException e) { return new ReturnMessage(e.InnerException, call); }
            var type = ((MethodInfo)call.MethodBase).ReturnType;
            if (type == typeof(void)) ret = null;
            else if (ret == null && type.IsValueType) ret = Activator.CreateInstance(type);
            return new ReturnMessage(ret, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }
}
