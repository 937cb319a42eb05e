/*
 * Provides PostSharp aspects that log method calls, plus a static Log facade over NLog that they
 * all write through. LogAttribute records argument names and values on entry and the return value
 * on exit. ExceptionAttribute wraps the call, logs the arguments with the exception message and
 * rethrows. ExecuteAttribute measures wall-clock time between entry and exit. The Commute
 * dependencies declare that the order of LogAttribute relative to the other two, and of
 * ExecuteAttribute relative to itself, does not matter. Each Log method names its NLog logger
 * after the class of its direct caller, found one stack frame up.
 */
using NLog;
using PostSharp.Aspects;
using PostSharp.Aspects.Dependencies;
using PostSharp.Extensibility;
using System;
using System.Text;

namespace ZendeLin.Common
{
    /// <summary>
    /// 运行日志
    /// </summary>
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Method, Inheritance = MulticastInheritance.Multicast)]
    [AspectTypeDependency(AspectDependencyAction.Commute, typeof(ExecuteAttribute))]//分发关系   
    [AspectTypeDependency(AspectDependencyAction.Commute, typeof(ExceptionAttribute))]//分发关系
    public class LogAttribute : OnMethodBoundaryAspect
    {
        /// <summary>
        /// Builds name=【value】 pairs by matching each argument with the parameter at the same
        /// index, and a null Arguments yields an empty list. Values use ToString, so Add(int a, int
        /// b) called as Add(1, 2) logs Type.Add 参数：a=【1】b=【2】 with the full type name.
        /// </summary>
        public override void OnEntry(MethodExecutionArgs eventArgs)
        {
            //读取传入参数
            Arguments arguments = eventArgs.Arguments;
            StringBuilder sbPar = new StringBuilder();
            System.Reflection.ParameterInfo[] parameter = eventArgs.Method.GetParameters();

            for (int i = 0; arguments != null && i < arguments.Count; i++)
            {
                sbPar.Append(parameter[i].Name + "=【" + arguments[i] + "】");
            }

            //写入日志
            String message = $"{eventArgs.Method.DeclaringType.FullName}.{eventArgs.Method.Name} 参数：{sbPar.ToString()}";
            Log.Info(message);
        }

        /// <summary>
        /// A null ReturnValue is logged as the text Null; any other value uses its ToString.
        /// </summary>
        public override void OnExit(MethodExecutionArgs eventArgs)
        {
            //写入日志
            String message = $"{eventArgs.Method.DeclaringType.FullName}.{eventArgs.Method.Name} 返回值：{(eventArgs.ReturnValue == null ? "Null" : eventArgs.ReturnValue.ToString())}";
            Log.Info(message);
        }
    }


    /// <summary>
    /// 异常日志
    /// </summary>
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Method, Inheritance = MulticastInheritance.Multicast)]
    public class ExceptionAttribute : MethodInterceptionAspect
    {
        /// <summary>
        /// base.OnInvoke runs the intercepted method, and its result stays on eventArgs. Only
        /// failing calls are logged. The message combines the declaring type, method name,
        /// arguments and ex.Message but not the stack trace. throw then rethrows the original
        /// exception, so callers see the same failure.
        /// </summary>
        public override void OnInvoke(MethodInterceptionArgs eventArgs)
        {
            try
            {
                base.OnInvoke(eventArgs);
            }
            catch (Exception ex)
            {
                //读取传入参数
                Arguments arguments = eventArgs.Arguments;
                StringBuilder sbPar = new StringBuilder();
                System.Reflection.ParameterInfo[] parameter = eventArgs.Method.GetParameters();

                for (int i = 0; arguments != null && i < arguments.Count; i++)
                {
                    sbPar.Append(parameter[i].Name + "=【" + arguments[i] + "】");
                }

                //写入异常日志
                String message = $"{eventArgs.Method.DeclaringType.FullName}.{eventArgs.Method.Name} 参数：{sbPar.ToString()}";
                Log.Error($"{message}{ex.Message}");
                throw;
            }
        }
    }

    /// <summary>
    /// 计时器
    /// </summary>
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Method, Inheritance = MulticastInheritance.Multicast)]
    [AspectTypeDependency(AspectDependencyAction.Commute, typeof(ExecuteAttribute))]//分发关系        
    public class ExecuteAttribute : OnMethodBoundaryAspect
    {
        //先执行：开始时间存于本次调用的 MethodExecutionTag，同时调用互不影响
        public override void OnEntry(MethodExecutionArgs eventArgs)
        {
            eventArgs.MethodExecutionTag = DateTime.Now;
        }

        public override void OnExit(MethodExecutionArgs eventArgs)
        {
            DateTime dt_after = System.DateTime.Now;
            // Elapsed time is the end time minus the start stored on entry. TotalMilliseconds is
            // rounded with Math.Round's default to-even rule, so 12.6 ms logs as 13 and 12.5 ms as
            // 12. Only the method name, not its type, appears in the message.
            TimeSpan ts = dt_after - (DateTime)eventArgs.MethodExecutionTag;
            //写入日志
            Log.Info(eventArgs.Method.Name + " 运行时间:" + Math.Round(ts.TotalMilliseconds, 0) + "毫秒");
        }
    }
    /// <summary>
    /// Static wrappers that mirror NLog's Logger methods. No logger is cached: every call builds a
    /// StackFrame for its caller and asks LogManager for the logger named after that caller's
    /// declaring type. This lets NLog configuration filter output per class.
    /// </summary>
    public class Log
    {
        #region 与NLog一致的调用

        /// <summary>
        /// 写入跟踪日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="parameters">日志参数</param>
        public static void Trace(string message, params object[] parameters)
        { 
            // Frame 0 is this method and frame 1 is its caller; false skips file and line
            // information. Called from Filehelper.unzip, the logger name is
            // ZendeLin.Common.Filehelper. Called from an aspect's OnEntry, it is the aspect's
            // class, not the type of the logged method.
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            // message and parameters go straight to NLog, which treats message as a format string
            // when parameters are supplied.
            logger.Trace(message, parameters);
        }

        /// <summary>
        /// 写入跟踪日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="ex">异常对象</param>
        public static void TraceException(string message, Exception ex)
        {
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            // The Exception variants pass the exception object to NLog so its layout can render
            // it, whereas the plain variants receive only text.
            logger.TraceException(message, ex);
        }

        /// <summary>
        /// 写入调试日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="parameters">日志参数</param>
        public static void Debug(string message, params object[] parameters)
        {
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            logger.Debug(message, parameters);
        }

        /// <summary>
        /// 写入调试日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="ex">异常对象</param>
        public static void DebugException(string message, Exception ex)
        {
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            logger.DebugException(message, ex);
        }

        /// <summary>
        /// 写入信息日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="parameters">日志参数</param>
        public static void Info(string message, params object[] parameters)
        {
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            logger.Info(message, parameters);
        }

        /// <summary>
        /// 写入信息日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="ex">异常对象</param>
        public static void InfoException(string message, Exception ex)
        {
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            logger.InfoException(message, ex);
        }

        /// <summary>
        /// 写入警告日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="parameters">日志参数</param>
        public static void Warn(string message, params object[] parameters)
        {
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            logger.Warn(message, parameters);
        }

        /// <summary>
        /// 写入警告日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="ex">异常对象</param>
        public static void WarnException(string message, Exception ex)
        {
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            logger.WarnException(message, ex);
        }

        /// <summary>
        /// 写入错误日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="parameters">日志参数</param>
        public static void Error(string message, params object[] parameters)
        {
            // unzip and ExceptionAttribute both call this with a fully built string and no
            // parameters.
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            logger.Error(message, parameters);
        }

        /// <summary>
        /// 写入错误日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="ex">异常对象</param>
        public static void ErrorException(string message, Exception ex)
        {
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            logger.ErrorException(message, ex);
        }

        /// <summary>
        /// 写入致命日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="parameters">日志参数</param>
        public static void Fatal(string message, params object[] parameters)
        {
            // Fatal follows the same caller lookup, so its logger is also named after the calling
            // class.
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            logger.Fatal(message, parameters);
        }

        /// <summary>
        /// 写入致命日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="ex">异常对象</param>
        public static void FatalException(string message, Exception ex)
        {
            var st = new System.Diagnostics.StackFrame(1, false);
            var logger = LogManager.GetLogger(st.GetMethod().DeclaringType.FullName);
            // Same caller lookup as the other methods; only the NLog level and method differ.
            logger.FatalException(message, ex);
        }
        #endregion
    }
}
