/*
 * Holds a pair fixed at construction; FilterAssembly uses it to keep each found attribute with the
 * method that carries it.
 */
namespace FilterAPI.Handlers
{
    public class Combine<T1, T2>
    {
        public T1 PacketAttribute { get; private set; }

        public T2 MethodInfo { get; private set; }

        public Combine(T1 PacketAttribute, T2 MethodInfo)
        {
            this.PacketAttribute = PacketAttribute;
            this.MethodInfo = MethodInfo;
        }
    }
}
