// Stand-in for the calls that the hook injector writes into the game: each hooked game method
// starts (or ends, for addToEnd) by calling the mod method whose HookAttribute names it, with the
// game object and its parameters by ref, and returns the hook's result when the hook returns true.
// Not the mod.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

public delegate bool Hook<T>(T self);
public delegate bool Hook<T, A>(T self, ref A a);
public delegate bool Hook<T, A, B>(T self, ref A a, ref B b);
public delegate bool Hook<T, A, B, C, D>(T self, ref A a, ref B b, ref C c, ref D d);
public delegate bool HookResult<T, R>(T self, out R result);

public static class Injected
{
    private static Dictionary<string, MethodInfo> hooks;

    /// <summary>
    /// The hook named "Class.Method" as a typed delegate, so that it is called directly, or null.
    /// Hooks are found once, in the assemblies beside the running program that reference the stubs.
    /// </summary>
    public static D Find<D>(string fullName) where D : Delegate
    {
        if (hooks == null)
        {
            hooks = new Dictionary<string, MethodInfo>();
            foreach (string path in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                Assembly assembly;
                try
                {
                    // Loaded by name, so that an assembly already loaded is never loaded twice.
                    assembly = Assembly.Load(AssemblyName.GetAssemblyName(path));
                }
                catch (Exception)
                {
                    continue;
                }
                if (!assembly.GetReferencedAssemblies().Any(reference => reference.Name == "Stubs"))
                {
                    continue;
                }
                foreach (MethodInfo method in assembly.GetTypes().SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)))
                {
                    HookAttribute.HookAttribute hook = method.GetCustomAttribute<HookAttribute.HookAttribute>();
                    if (hook != null)
                    {
                        hooks[hook.FullName] = method;
                    }
                }
            }
        }
        return hooks.TryGetValue(fullName, out MethodInfo found) ? (D)Delegate.CreateDelegate(typeof(D), found) : null;
    }
}
