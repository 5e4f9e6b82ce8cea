/*
 * Holds one licence key record as a mutable data object: each public property reads and writes its
 * own private field with no validation, conversion or side effect, so a caller can build or change
 * a record freely.
 */
using System;
using System.Collections.Generic;

namespace Design.App_Class
{
    public class LicenceKeys
    {
        private int _AutoID;
        private string _Lkey;
        private int _NumberOfPC;
        /// <summary>
        /// Starts as null until a list is assigned; the setter keeps the caller's list reference,
        /// so later changes to that list show through this property, and no code here ties its
        /// count to NumberOfPC.
        /// </summary>
        private List<string> _MacAddresses;
        private int _Validity;
        private DateTime? _RDate;
        private string _Aff;
        private string _Email;
        private string _FullName;

        //Properties
        public int AutoID
        {
            get { return _AutoID; }
            set { _AutoID = value; }
        }


        public string LKey
        {
            get { return _Lkey; }
            set { _Lkey = value; }
        }
        public int NumberOfPC
        {
            get { return _NumberOfPC; }
            set { _NumberOfPC = value; }
        }
        public List<string> MacAddresses
        {
            get { return _MacAddresses; }
            set { _MacAddresses = value; }
        }
        public int Validity
        {
            get { return _Validity; }
            set { _Validity = value; }
        }
        public DateTime? RDate
        {
            get { return _RDate; }
            set { _RDate = value; }
        }
        public string Aff
        {
            get { return _Aff; }
            set { _Aff = value; }
        }
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }
        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }
    }
}
