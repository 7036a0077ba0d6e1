/*
 * Wraps a queued thread job and the arguments it needs, so that ThreadProcess can keep every kind
 * of job in one list and run it through Call. Each pack stores its delegates and data at
 * construction, and Call does nothing when fun is null. In the callback variants, Call never
 * invokes the callback itself; it passes it into fun, which decides when or whether it runs.
 * GetName builds a label of the form {Type.Method} for error logs.
 */
using System;
using UnityEngine;
namespace ThreadFactory
{
 #region 线程数据包
 /// <summary>
 /// Simplest job: a parameterless delegate with no callback.
 /// </summary>
 public class Pack : IPack
    {
        /// <summary>
        /// 线程函数
        /// </summary>
        private Action fun;

        public Pack(Action fun)
        {
            this.fun = fun;
        }

        public void Call()
        {
            if (fun != null)
                fun();
        }

        /// <summary>
        /// 获取函数名称
        /// </summary>
        public string GetName()
        {
            if (fun != null)
            {
                // Built from the delegate's method and the type it was reflected from; for
                // example, a method Load on type Loader gives {Loader.Load}.
                return "{" + fun.Method.ReflectedType.ToString() + "." + fun.Method.Name + "}";
            }
            else
                return "fun is null!";
        }
    }

    /// <summary>
    /// Runs fun with one stored argument.
    /// </summary>
    public class Pack1<T> : IPack
    {
        /// <summary>
        /// 线程函数
        /// </summary>
        private Action<T> fun;

        /// <summary>
        /// 数据
        /// </summary>
        private T data;

        public Pack1(T data, Action<T> fun)
        {
            this.fun = fun;
            // A value-type T is copied here, while a reference-type T is shared, so changes made
            // after AddFun are seen when the job runs.
            this.data = data;
        }

        public void Call()
        {
            if (fun != null)
                fun(data);
        }

        /// <summary>
        /// 获取函数名称
        /// </summary>
        public string GetName()
        {
            if (fun != null)
            {
                return "{" + fun.Method.ReflectedType.ToString() + "." + fun.Method.Name + "}";
            }
            else
                return "fun is null!";
        }
    }

    /// <summary>
    /// Job that receives a completion callback taking no arguments.
    /// </summary>
    public class Pack2:IPack
    {
        /// <summary>
        /// 线程函数
        /// </summary>
        private Action<Action> fun;

        /// <summary>
        /// 主线程函数
        /// </summary>
        private Action callback;

        public Pack2(Action<Action> fun , Action callback)
        {
            this.fun = fun;
            this.callback = callback;
        }

        public void Call()
        {
            // callback may be null; fun receives it as it is and has to check it before calling.
            if (fun != null)
                fun(callback);
        }
        
        /// <summary>
        /// 获取函数名称
        /// </summary>
        public string GetName()
        {
            if (fun != null)
            {
                // The callback name is appended in parentheses, as in {Loader.Load}(Ui.Refresh),
                // or (callback is null) when none was given.
                string str = "{" + fun.Method.ReflectedType.ToString() + "." + fun.Method.Name + "}";
                if (callback != null)
                    str += "(" + callback.Method.ReflectedType.ToString() + "." + callback.Method.Name + ")";
                else
                    str += "(callback is null)";
                return str;
            }
            else
                return "fun is null!";
        }
    }

    /// <summary>
    /// Like Pack2, but the callback takes a T, so fun can hand a result back through it.
    /// </summary>
    public class Pack3<T> : IPack
    {
        /// <summary>
        /// 线程函数
        /// </summary>
        private Action<Action<T>> fun;

        /// <summary>
        /// 主线程函数
        /// </summary>
        private Action<T> callback;

        public Pack3(Action<Action<T>> fun, Action<T> callback)
        {
            this.fun = fun;
            this.callback = callback;
        }

        public void Call()
        {
            if (fun != null)
                fun(callback);
        }
      
        /// <summary>
        /// 获取函数名称
        /// </summary>
        public string GetName()
        {
            if (fun != null)
            {
                string str = "{" + fun.Method.ReflectedType.ToString() + "." + fun.Method.Name + "}";
                if (callback != null)
                    str += "(" + callback.Method.ReflectedType.ToString() + "." + callback.Method.Name + ")";
                else
                    str += "(callback is null)";
                return str;
            }
            else
                return "fun is null!";
        }
    }

    /// <summary>
    /// Combines Pack1 and Pack2: fun gets the stored data plus a parameterless callback.
    /// </summary>
    public class Pack4<T1> : IPack
    {
        /// <summary>
        /// 线程函数
        /// </summary>
        private Action<T1,Action> fun;

        /// <summary>
        /// 主线程函数
        /// </summary>
        private Action callback;

        /// <summary>
        /// 数据
        /// </summary>
        private T1 data;

        /// <summary>
        /// fun gets data first and callback second; a null callback is passed on without a check.
        /// </summary>
        public void Call()
        {
            if (fun != null)
                fun(data, callback);
        }

        public Pack4(T1 data, Action<T1, Action> fun, Action callback)
        {
            this.data = data;
            this.fun = fun;
            this.callback = callback;
        }
        /// <summary>
        /// 获取函数名称
        /// </summary>
        public string GetName()
        {
            if (fun != null)
            {
                string str = "{" + fun.Method.ReflectedType.ToString() + "." + fun.Method.Name + "}";
                if (callback != null)
                    str += "(" + callback.Method.ReflectedType.ToString() + "." + callback.Method.Name + ")";
                else
                    str += "(callback is null)";
                return str;
            }
            else
                return "fun is null!";
        }
    }

    /// <summary>
    /// Combines Pack1 and Pack3: fun gets the stored data and a callback taking T2, so a T1 input
    /// can yield a T2 result.
    /// </summary>
    public class Pack5<T1,T2> : IPack
    {
        /// <summary>
        /// 线程函数
        /// </summary>
        private Action<T1, Action<T2>> fun;

        /// <summary>
        /// 主线程函数
        /// </summary>
        private Action<T2> callback;

        /// <summary>
        /// 数据
        /// </summary>
        private T1 data;

        /// <summary>
        /// As in the other callback packs, a null callback is handed to fun unchanged.
        /// </summary>
        public void Call()
        {
            if (fun != null)
                fun(data, callback);
        }

        public Pack5(T1 data, Action<T1, Action<T2>> fun, Action<T2> callback)
        {
            this.data = data;
            this.fun = fun;
            this.callback = callback;
        }
        /// <summary>
        /// 获取函数名称
        /// </summary>
        public string GetName()
        {
            if (fun != null)
            {
                string str = "{" + fun.Method.ReflectedType.ToString() + "." + fun.Method.Name + "}";
                if (callback != null)
                    str += "(" + callback.Method.ReflectedType.ToString() + "." + callback.Method.Name + ")";
                else
                    str += "(callback is null)";
                return str;
            }
            else
                return "fun is null!";
        }
    }

    #endregion
}
