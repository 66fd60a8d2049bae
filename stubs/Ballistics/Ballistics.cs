// Stand-in for the Ballistics plugin: src only writes `using Ballistics;` and names none of its types.
namespace Ballistics { internal static class BallisticsPlugin { } }
