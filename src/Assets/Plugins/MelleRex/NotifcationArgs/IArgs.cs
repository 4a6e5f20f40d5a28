namespace Evmera
{
    namespace NotifcationArgs
    {
        public interface IArgs
        {
        }
    }
}
