public delegate void Callback();
public delegate void Callback<T>(T i_Arg);
public delegate void Callback<T1, T2>(T1 i_Arg1, T2 i_Arg2);
public delegate T CallbackReturn<T>();
