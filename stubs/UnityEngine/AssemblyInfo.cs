// Part of the Unity engine stand-in: lets the player (the host's part) use the engine's internal class lookup.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("UnityPlayer")]
