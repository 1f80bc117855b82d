/*
 * Holds the package, command-set and image GUIDs both as string constants, usable in attributes,
 * and as parsed Guid values for runtime calls.
 */
using System;

namespace BeltaTra
{
    /// <summary>
    /// Helper class that exposes all GUIDs used across VS Package.
    /// </summary>
    internal sealed class PackageGuids
    {
        public const string VSIX2022PackageString = "0378aa47-e64a-466e-951d-afb970bfdfdc";
        public const string VSIX2022CmdSetString = "98b71a75-3487-4e3f-b5f7-03407c98a2fb";
        public const string guidImagesString = "6b945aab-72ec-4d13-8d9f-4ee26c05ccee";

        /// <summary>
        /// Built from the string constants above when the class is first used.
        /// </summary>
        public static Guid VSIX2022Package = new Guid(VSIX2022PackageString);
        public static Guid VSIX2022CmdSet = new Guid(VSIX2022CmdSetString);
        public static Guid guidImages = new Guid(guidImagesString);
    }
}
