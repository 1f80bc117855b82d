/*
 * Constants describing the extension: its identity, display name, description, language, version,
 * author and tags, where Tags is empty.
 */
namespace BeltaTra
{
    internal sealed class Vsix
    {
        public const string Id = "SolmeriaSolutions.aeb9c874-a2d9-447d-863b-f61879091600";
        public const string Name = "Solmeria Source Search 2022";
        public const string Description = "Instant full-text search for your source code.";
        public const string Language = "en-US";
        public const string Version = "1.0";
        public const string Author = "Jordan Miller";
        public const string Tags = "";
    }
}
