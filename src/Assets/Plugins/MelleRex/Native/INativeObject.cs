namespace Evmera.Native
{
    /// <summary>
    /// Object that the native side creates and fills (AndroidNativeObject).
    /// </summary>
    internal interface INativeObject
    {
    }
}
