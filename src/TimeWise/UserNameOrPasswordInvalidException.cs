/*
 * Signals that the service rejected the user's name or password.
 */
using System;

namespace TimeWise
{
    public class UserNameOrPasswordInvalidException : Exception
    {
        public UserNameOrPasswordInvalidException()
            : base("Benutzername oder Passwort ungültig.")
        {
        }
    }
}
