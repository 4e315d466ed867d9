/*
 * Holds only the name of a security area, with no other data.
 */
using System;

namespace LantaDex.HMI.ClientService.User
{
    public class SecurityArea
    {
        public String Name { get; set; }
    }
}
