/// <summary>
/// The same singleton as SingletonForScripts, under the name the sound scripts use.
/// </summary>
public class SingeltonBase<T> : SingletonForScripts<T> where T : SingletonForScripts<T>
{
}
