using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.User
{
    /// <summary>
    /// A user of the runtime.
    /// </summary>
    public class User : INamedObject
    {
        public User()
        {
        }

        public User(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// The stored password (empty: none).
        /// </summary>
        public string Password { get; set; } = string.Empty;

        public string UserTypeName { get; set; } = string.Empty;

        /// <summary>
        /// The security areas the user may operate, separated by commas.
        /// </summary>
        public string SecurityAreaNamelist { get; set; } = string.Empty;

        /// <summary>
        /// Minutes of inactivity before the user is logged off (0: never).
        /// </summary>
        public int AutoLogoffTime { get; set; }

        /// <summary>
        /// The number of the user's ID card (card sign-in).
        /// </summary>
        public string CardNo { get; set; } = string.Empty;

        /// <summary>
        /// The user's number (face and card sign-in are keyed by it; 0: none).
        /// </summary>
        public int UniqueIdentifier { get; set; }

        /// <summary>
        /// The user's ID photo, relative to the project (empty: none).
        /// </summary>
        public string IdPhotoPath { get; set; } = string.Empty;

        /// <summary>
        /// When the password must be changed.
        /// </summary>
        public DateTime PasswordExpireDt { get; set; } = DateTime.MaxValue;
    }

    /// <summary>
    /// A type of user (a set of rights).
    /// </summary>
    public class UserTypeInfo : INamedObject
    {
        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public int Level { get; set; }
    }

    /// <summary>
    /// An area of the plant users are given rights in.
    /// </summary>
    public class SecurityArea : INamedObject
    {
        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;
    }

    /// <summary>
    /// The rules of user passwords.
    /// </summary>
    public class PasswordRule
    {
        public bool IsSettingPwdStrength { get; set; }

        /// <summary>
        /// The pattern a password must match when IsSettingPwdStrength.
        /// </summary>
        public string StrengthRegex { get; set; } = string.Empty;

        /// <summary>
        /// Days a password stays valid (0: always).
        /// </summary>
        public int PasswordValidDays { get; set; }

        /// <summary>
        /// How many former passwords may not be used again.
        /// </summary>
        public int HistoryTimes { get; set; }

        /// <summary>
        /// Wrong passwords before the user is locked (0: never).
        /// </summary>
        public int InputErrPwdCnt { get; set; }

        /// <summary>
        /// Minutes a locked user stays locked.
        /// </summary>
        public double LockUserTime { get; set; }
    }

    /// <summary>
    /// The users, user types, security areas and password rules of a project.
    /// </summary>
    public class UserGroup
    {
        public NamedCollection<User> Users { get; } = new NamedCollection<User>();

        public NamedCollection<UserTypeInfo> UserTypeCollection { get; } = new NamedCollection<UserTypeInfo>();

        public NamedCollection<SecurityArea> SecurityAreaCollection { get; } = new NamedCollection<SecurityArea>();

        public PasswordRule PasswordRule { get; set; } = new PasswordRule();

        [JsonIgnore]
        public UserAppletContext UserAppletContext { get; internal set; }
    }

    public class UserApplet : ServerApplet
    {
        public UserApplet()
        {
            Context = new UserAppletContext(this);
        }

        public UserGroup UserGroup { get; set; } = new UserGroup();

        [JsonIgnore]
        public UserAppletContext Context { get; }

        protected internal override void OnLoaded()
        {
            UserGroup.UserAppletContext = Context;
        }
    }

    public class UserAppletContext
    {
        public UserAppletContext(UserApplet applet)
        {
            UserApplet = applet;
        }

        public UserApplet UserApplet { get; }
    }
}
