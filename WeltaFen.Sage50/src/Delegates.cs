/*
 * Action and Func-like delegates whose later arguments pass by ref, so the callee can change the
 * caller's variables.
 */
namespace WeltaFen.Sage50 {
    internal delegate void RefAction<T1, T2, T3>(T1 arg1, T2 arg2, ref T3 arg3);
    internal delegate TResult RefFunc<in T1, in T2, T3, out TResult>(T1 arg1, T2 arg2, ref T3 arg3);
    internal delegate TResult RefRefFunc<in T1, in T2, T3, T4, out TResult>(T1 arg1, T2 arg2, ref T3 arg3, ref T4 arg4);
}
