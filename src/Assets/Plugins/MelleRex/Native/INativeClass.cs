namespace Evmera.Native
{
    /// <summary>
    /// Binding to a native plug-in; its implementation is found by <see cref="NativeClass{T}"/>.
    /// </summary>
    public interface INativeClass
    {
    }
}
