/*
 * Holds four licence values as plain properties: registration, registration date, key and an
 * integer validity.
 */
namespace Design.App_Class
{
    public class LicenceXmlDocumnet
    {
        public string Registered { get; set; }
        public string RegisteredDate { get; set; }
        public string key { get; set; }
        public int Validity { get; set; }
    }
}
