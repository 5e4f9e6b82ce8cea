/*
 * Describes one device and its driver as a mutable data holder: the installed driver's name,
 * version and provider, an image Uri, and whether an update exists, along with the newer driver's
 * version, size, download address, type and date. Nothing is validated or computed, so callers
 * fill the properties and read them back.
 */
using System;
using System.Windows;

namespace Design
{
    public class Device
    {
        // enum
        public enum driverstate
        {
            /// <summary>
            /// Updated is the first member, with value 0, so a newly constructed Device reports
            /// Updated until state is set.
            /// </summary>
            Updated ,
            Updatable ,
        }

        private string name;
        private string driver_name;
        private string driver_version;
        private string provider_name;
        private Uri imageUri;
        private driverstate driver_state;
        private string newversion;
        private string file_size;
        private string download_url;
        private string device_type;
        private string available_date;
        private string is_enabled;
        public string Name { get => name; set => name = value; }
        public string driverName { get => driver_name; set => driver_name = value; }
        public string driverVersion { get => driver_version; set => driver_version = value; }
        public string provider { get => provider_name; set => provider_name = value; }
        public Uri ImageFilePath { get => imageUri; set => imageUri = value; }
        public driverstate state { get => driver_state; set => driver_state = value; }
        public string newVersion { get => newversion; set => newversion = value; }
        public string size { get => file_size; set => file_size = value; }
        public string url { get => download_url; set => download_url = value; }
        public string type { get => device_type; set => device_type = value; }
        public string availableDate { get => available_date; set => available_date = value; }
        /// <summary>
        /// IsEnabled and size are held as text, not as bool or number, so callers must agree on
        /// their string form.
        /// </summary>
        public string IsEnabled { get => is_enabled; set => is_enabled = value; }
    }
}
