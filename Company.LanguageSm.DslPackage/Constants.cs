/*
 * Holds the shared names, file extensions, version text and GUID strings for the package, editor
 * factory, explorer tool window and command set, and builds three menu and command identifiers
 * from that command set GUID.
 */
namespace Company.LanguageSm
{
    internal static class Constants
    {
        /// <summary>
        /// Given without a leading dot, unlike DefaultDiagramExtension.
        /// </summary>
        public const string DesignerFileExtension = "mydsl5";
        public const string ProductName = "LanguageSm";
        public const string CompanyName = "Company";
        public const string ProductVersion = "1.0.0.0";
        /// <summary>
        /// These GUIDs are kept as strings because a const cannot hold a Guid.
        /// </summary>
        public const string LanguageSmPackageId = "777036a0-68b9-4e26-949c-224bf642afbc";
        public const string LanguageSmEditorFactoryId = "1c5a937d-b9c5-4d3e-bbab-3fa242752b71";
        public const string DefaultDiagramExtension = ".diagram";
        public const string LanguageSmModelExplorerToolWindowId = "ada343ae-c562-4177-a0d6-1c9da86b796a";
        public const string LanguageSmCommandSetId = "5bbb7b8f-af3e-4264-bbeb-19048569d19b";
        /// <summary>
        /// These are static readonly rather than const because CommandID is an object. All three
        /// pair the same command set GUID with a different numeric id, so the ids must stay
        /// distinct within that set.
        /// </summary>
        public static readonly System.ComponentModel.Design.CommandID LanguageSmDiagramMenu = new System.ComponentModel.Design.CommandID(new System.Guid(LanguageSmCommandSetId), 0x10000);
        public static readonly System.ComponentModel.Design.CommandID LanguageSmExplorerMenu = new System.ComponentModel.Design.CommandID(new System.Guid(LanguageSmCommandSetId), 0x10001);
        public static readonly System.ComponentModel.Design.CommandID ViewLanguageSmExplorerCommand = new System.ComponentModel.Design.CommandID(new System.Guid(LanguageSmCommandSetId), 0x00000001);
    }
}
