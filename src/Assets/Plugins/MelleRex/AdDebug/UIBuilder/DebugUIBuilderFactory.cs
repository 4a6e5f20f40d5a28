namespace Evmera
{
    namespace AdDebug
    {
        namespace UIBuilder
        {
            internal static class DebugUIBuilderFactory
            {
                private static IDebugUIBuilder builder;

                public static IDebugUIBuilder Builder
                {
                    get
                    {
                        if (builder == null)
                        {
                            if (EvmeraSettings.Platform == EvmeraSettings.Mode.VR)
                            {
                                builder = new VRDebugUIBuilder();
                            }
                            else
                            {
                                builder = new DebugUIBuilder();
                            }
                        }
                        return builder;
                    }
                }
            }
        }
    }
}
