// Stand-in for Il2CppInterop. There is no IL2CPP domain here, so there is nothing to register.
namespace Il2CppInterop.Runtime.Injection
{
    public static class ClassInjector
    {
        public static void RegisterTypeInIl2Cpp<T>() where T : class
        {
        }
    }
}
