// Stand-in for the hook injector's attribute (Universal Unity Hooks): it names the game method
// that a mod method hooks. The injector itself is played by stubs/Game/Injected.cs. Not the mod.
using System;

namespace HookAttribute
{
    [AttributeUsage(AttributeTargets.Method)]
    public class HookAttribute : Attribute
    {
        public HookAttribute(string fullName, bool addToEnd = false)
        {
            FullName = fullName;
            AddToEnd = addToEnd;
        }

        public string FullName { get; }

        public bool AddToEnd { get; }
    }
}
