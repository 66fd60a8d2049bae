// Stand-in for the Beebyte Obfuscator's marker attribute: it tells the obfuscator to leave a class
// alone, and does nothing here.
using System;

namespace Beebyte.Obfuscator
{
    [AttributeUsage(AttributeTargets.All)]
    public class SkipAttribute : Attribute { }
}
