/*
 * Holds descriptive details of one installed program as a mutable data object, mostly plain
 * strings, together with an image kept both as a WPF ImageSource and as raw bytes. Every property
 * except Uninstallable simply reads and writes its own private field with no validation or change
 * notification, so values are kept exactly as supplied. Uninstallable is the one derived value,
 * computed on each read from the two uninstall strings, so it follows later changes to them
 * without any refresh call.
 */
using System.Drawing;
using System.Windows.Media;

namespace Design.App_Class
{
    public class ProgramInfoEntity
    {
        string _keyPath;
        string _keyName;
        string _displayName;
        /// <summary>
        /// This field and _quietUninstallString are the only ones Uninstallable reads.
        /// </summary>
        string _uninstallString;
        string _quietDisplayName;
        string _quietUninstallString;
        string _displayVersion;
        string _publisher;
        string _urlInfoAbout;
        string _urlUpdateInfo;
        string _helpLink;
        string _helpTelephone;
        string _contact;
        string _comments;
        string _readme;
        string _displayIcon;
        string _parentKeyName;
        string _installLocation;
        string _installSource;
        string _installDate;
        string _url;
        /// <summary>
        /// Stored separately from the raw bytes in Image, so setting one never updates the other.
        /// </summary>
        ImageSource _imgsrc;


        //Properties
        public string KeyPath
        {
            get { return _keyPath; }
            set { _keyPath = value; }
        }
        public string KeyName
        {
            get { return _keyName; }
            set { _keyName = value; }
        }
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        public string UninstallString
        {
            get { return _uninstallString; }
            set { _uninstallString = value; }
        }
        public string QuietDisplayName
        {
            get { return _quietDisplayName; }
            set { _quietDisplayName = value; }
        }
        public string QuietUninstallString
        {
            get { return _quietUninstallString; }
            set { _quietUninstallString = value; }
        }
        public string DisplayVersion
        {
            get { return _displayVersion; }
            set { _displayVersion = value; }
        }
        public string Publisher
        {
            get { return _publisher; }
            set { _publisher = value; }
        }
        public string URLInfoAbout
        {
            get { return _urlInfoAbout; }
            set { _urlInfoAbout = value; }
        }
        public string URLUpdateInfo
        {
            get { return _urlUpdateInfo; }
            set { _urlUpdateInfo = value; }
        }
        public string HelpLink
        {
            get { return _helpLink; }
            set { _helpLink = value; }
        }
        public string HelpTelephone
        {
            get { return _helpTelephone; }
            set { _helpTelephone = value; }
        }
        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }
        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }
        public string Readme
        {
            get { return _readme; }
            set { _readme = value; }
        }
        public string DisplayIcon
        {
            get { return _displayIcon; }
            set { _displayIcon = value; }
        }
        public string ParentKeyName
        {
            get { return _parentKeyName; }
            set { _parentKeyName = value; }
        }
        public string InstallLocation
        {
            get { return _installLocation; }
            set { _installLocation = value; }
        }
        public string InstallSource
        {
            get { return _installSource; }
            set { _installSource = value; }
        }
        /// <summary>
        /// Kept as text, so no date format is parsed or checked here; callers that compare or sort
        /// dates must convert it themselves.
        /// </summary>
        public string InstallDate
        {
            get { return _installDate; }
            set { _installDate = value; }
        }
        /// <summary>
        /// NewC is the only accessor for the _url field and reads and writes it directly.
        /// </summary>
        public string NewC
        {
            get { return _url; }
            set { _url = value; }
        }

        public ImageSource Imagesource
        {
            get { return _imgsrc; }
            set { _imgsrc = value; }
        }

        /// <summary>
        /// These fields hold their default values of 0, null or false until assigned; NoModify and
        /// NoRepair are plain ints stored as given, so any value, not only 0 or 1, can be held.
        /// </summary>
        int _nomodify;
        int _norepair;
        string _estimatedSize;
        bool _systemComponent;
        bool _windowsInstaller;
        byte[] _imageraw;


        //Properties
        public int NoModify
        {
            get { return _nomodify; }
            set { _nomodify = value; }
        }
        public int NoRepair
        {
            get { return _norepair; }
            set { _norepair = value; }
        }
        public string EstimatedSize
        {
            get { return _estimatedSize; }
            set { _estimatedSize = value; }
        }
        public bool SystemComponent
        {
            get { return _systemComponent; }
            set { _systemComponent = value; }
        }
        public bool WindowsInstaller
        {
            get { return _windowsInstaller; }
            set { _windowsInstaller = value; }
        }

        /// <summary>
        /// The array reference is stored and returned as is, so a caller changing its contents
        /// changes what this object holds.
        /// </summary>
        public byte[] Image
        {
            get { return _imageraw; }
            set { _imageraw = value; }
        }


        /// <summary>
        /// Gets a value indicating whether this program is capable of being uninstalled. This is determined by checking if either of the uninstall strings exist.
        /// </summary>
        public bool Uninstallable
        {
            // With UninstallString null and QuietUninstallString "a", the first IsNullOrEmpty is
            // true and the second false, so the AND is false and the negation gives true; it
            // returns false only when both are null or empty. A string of spaces counts as
            // present, since IsNullOrEmpty does not trim.
            get { return !(string.IsNullOrEmpty(UninstallString) && string.IsNullOrEmpty(QuietUninstallString)); }
        }
    }
}
