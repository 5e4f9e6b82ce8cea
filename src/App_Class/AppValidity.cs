/*
 * Plain data holder for an integer ID, a key string and a status string.
 */
using System;

namespace Design.App_Class
{
    public class AppValidity
    {
        public int autoID { get; set; }

        public String Lkey { get; set; }

        public String status { get; set; }
    }
}
