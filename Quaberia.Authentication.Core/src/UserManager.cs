/*
 * Keeps the user list in an encrypted file under a given directory. It loads that list once on
 * construction and writes the whole list back after each successful insert, update or delete.
 * Login sets the active user. That user's level on the "User Management" area decides which users
 * can be seen and changed. Reads return clones, so callers change stored users only through
 * Insert, Update and Delete. If no stored account matches, a username equal to the license serial,
 * paired with a password derived from it by HMAC, logs in as a new user held only in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Belrezo.Licensing.Helpers;
using Quaberia.Authentication.Core.Extensions;
using Quaberia.Common.Encryption;
using Quaberia.Common.Serialization;
using NLog;

namespace Quaberia.Authentication.Core
{
    public class UserManager
    {
        private const string UserFile = "users.dta";
        private const string LicenseFile = "license.bin";
        /// <summary>
        /// Key for the HMAC that derives a serial user's password from the serial number.
        /// </summary>
        private const string SerialUserAuthKey = "SERIAL_USER_AUTH_KEY_PLACEHOLDER";

        /// <summary>
        /// Directory that holds both the user file and the license file.
        /// </summary>
        private string Location = null;
        private List<User> _users = null;
        /// <summary>
        /// Null until a Login succeeds. Login, and Update on the active user's own account, set it
        /// to the stored object itself rather than a copy.
        /// </summary>
        private User _activeUser = null;

        public List<string> DefaultAccessRights { get; private set; }
        public IEnumerable<User> Users
        {
            get
            {
                // A logged-in user without User Management access sees only themselves. When
                // nobody is logged in, the check is skipped and every user is returned.
                if (this.ActiveUser != null && this.AreaAccess("User Management") == AccessLevel.None)
                {
                    return new List<User>() { this.ActiveUser };
                }
                // Select is lazy, so every enumeration makes new clones. Null entries stay null.
                return this._users.Select(u => u?.Clone());
            }
        }

        public User ActiveUser => this._activeUser?.Clone();

        public UserManager(string location) : this(location, Quaberia.Authentication.Core.DefaultAccessRights.GetWorkflowAccessRights()) { }

        public UserManager(string location, List<string> accessRights)
        {
            this.Location = location;
            this.DefaultAccessRights = accessRights;
            //Add the User Management area
            if (!this.DefaultAccessRights.Contains("User Management"))
                this.DefaultAccessRights.Add("User Management");
            this.Load();
        }

        #region Base Methods
        private bool Load()
        {
            var userFile = Path.Combine(this.Location, UserFile);

            try
            {
                using (FileStream fs = File.OpenRead(userFile))
                using (Stream stream = EncryptionHelper.Decrypt(fs, true))
                {
                    this._users = SerializeStreamHelper.Deserialize<List<User>>(stream);
                }

                // Each stored user gains any default area it lacks. For example, stored rights
                // {Workflows: View} gain Connections, Dashboards and the other defaults at None,
                // or at Manage for the user named "admin".
                foreach (var user in this._users)
                {
                    foreach(var area in this.DefaultAccessRights.Where(d => !user.AccessRights.Any(a => a.Area == d)))
                    {
                        user.AccessRights.Add(new AccessRight { Area = area, Access = user.Username == "admin" ? AccessLevel.Manage : AccessLevel.None });
                    }
                    //Sort Users Access Rights by Area Name Ascending
                    user.AccessRights = user.AccessRights.OrderBy(a => a.Area).ToList();
                }

            }
            catch (Exception ex)
            {
                // Any exception here, such as a missing file or a failed decryption or
                // deserialization, leaves an empty user list, so the constructor never fails on a
                // bad file.
                LogManager.GetCurrentClassLogger().Error(ex, "Failed to load user.dta file.");
                this._users = new List<User>();
            }

            return true;
        }
        public bool Save()
        {
            // OpenOrCreate does not truncate an existing file.
            using (var fileStream = new FileStream(Path.Combine(this.Location, UserFile), FileMode.OpenOrCreate, FileAccess.Write))
            using (Stream stream = EncryptionHelper.Encrypt(fileStream, false))
            {
                SerializeStreamHelper.Serialize(stream, this._users);
                stream.Flush();
                fileStream.Flush();
                // Cuts off bytes left over from an older, longer file. Both streams are flushed
                // first, so Position marks the end of the new data.
                fileStream.SetLength(fileStream.Position);
            }

            return true;
        }
        #endregion

        #region User Management
        /// <summary>
        /// The new user is not stored. It has no username and sits at None for every default area.
        /// </summary>
        public User CreateNewUser()
        {
            return new User
            {
                AccessRights = this.DefaultAccessRights.CreateAccesRights()
            };
        }
        public (bool result, string message) Insert(User user)
        {
            // With no active user, AreaAccess returns None, so this branch always fails while
            // nobody is logged in.
            if (this.AreaAccess("User Management") == AccessLevel.Manage)
            {
                if (this.Find(user.Username) == null)
                {
                    LogManager.GetCurrentClassLogger().Info("Creating user:" + user.Username);
                    // Storing a clone means later edits to the caller's object do not reach the
                    // stored list.
                    this._users.Add(user.Clone());
                    this.Save();
                    return (true, "Created user successfully");
                }
                else
                {
                    LogManager.GetCurrentClassLogger().Info("Duplicate username");
                    return (false, "Duplicate Username");
                }
            }
            else
                return (false, $"The '{"User Management"} - {AccessLevel.Manage}' access right is required to create users.");
        }
        public User Find(string username)
        {
            if (!String.IsNullOrEmpty(username))
            {
                LogManager.GetCurrentClassLogger().Info("Searching for user:" + username);
                // A restricted user can only find their own account.
                if (this.ActiveUser != null && this.AreaAccess("User Management") == AccessLevel.None)
                {
                    if (username != this.ActiveUser.Username)
                        return null;
                    return this.ActiveUser;
                }

                // The match is exact and case-sensitive.
                var user = this._users.FirstOrDefault(x => x.Username == username);

                return user?.Clone();
            }
            return null;
        }
        public (bool result, string message) Update(User user)
        {
            if (user == null)
                return (false, "Failed to update user. The user provided was null.");

            // Without Manage, a user may update only their own account, and only while logged in.
            if (this.AreaAccess("User Management") != AccessLevel.Manage)
            {
                if (this.ActiveUser == null || !this.ActiveUser.Equals(user))
                    return (false, $"The '{"User Management"} - {AccessLevel.Manage}' access right is required to update other users.");
            }

            // IndexOf matches by username, so the submitted username picks the entry and every
            // other field is replaced.
            int index = this._users.IndexOf(user);
            if (index < 0)
                return (false, "Failed to update user. The user provided does not exist.");

            if (this.AreaAccess("User Management") != AccessLevel.Manage)
            {
                User oldUser = this._users[index];
                // A self-update must leave the rights unchanged: the same count, and the same
                // level for every stored area.
                if (!this.CompareAccessRights(oldUser, user))
                    return (false, $"The '{"User Management"} - {AccessLevel.Manage}' access right is required to change user access rights.");
            }

            if (user.Username == "admin")
            {
                if (user.AccessRights.Any(r => r.Access != AccessLevel.Manage))
                    return (false, "The admin user must have all access rights set to 'Manage'.");
            }

            LogManager.GetCurrentClassLogger().Info("Updating user:" + user.Username);
            // The local variable now points at the stored clone, so the assignment below shares
            // that object with the list.
            this._users[index] = user = user.Clone();

            // Keeps AreaAccess in step when users edit themselves.
            if (this._activeUser != null && this._activeUser.Equals(user))
                this._activeUser = user;

            this.Save();
            return (true, "Updated user");
        }
        public (bool result, string message) Delete(User user)
        {
            // Permission is checked before the null check, so an unauthorised caller gets the
            // access message even for null.
            if (this.AreaAccess("User Management") != AccessLevel.Manage)
                return (false, $"The '{"User Management"} - {AccessLevel.Manage}' access right is required to delete users.");

            if (user == null)
                return (false, "No user was provided");

            // The match is by username, so a different object with the active user's name is also
            // refused.
            if (user.Equals(this._activeUser))
                return (false, "You cannot delete the user you are currently logged in as");

            if (user.Username == "admin")
                return (false, "You cannot delete the admin user");

            LogManager.GetCurrentClassLogger().Info("Deleting user:" + user.Username);
            // Removes the first entry whose username matches.
            var result = this._users.Remove(user);
            if (result)
                this.Save();
            return (result, result ? "User deleted" : "User not found");
        }
        /// <summary>
        /// True only when both users have the same number of rights and every area of user1 appears
        /// in user2 at the same level.
        /// </summary>
        private bool CompareAccessRights(User user1, User user2)
        {
            if (user1.AccessRights.Count != user2.AccessRights.Count)
                return false;

            foreach (var accessRight in user1.AccessRights)
            {
                var accessRight2 = user2.AccessRights.FirstOrDefault(ar => ar.Area == accessRight.Area);
                if (accessRight2 == null || accessRight2.Access != accessRight.Access)
                    return false;
            }

            return true;
        }
        #endregion

        #region Login
        public (bool result, string message) Login(string username, string password)
        {
            // Username and password are compared as exact strings. A failed attempt also clears
            // any earlier active user.
            this._activeUser = this._users.FirstOrDefault(u => u.Username == username && u.Password == password);

            if (this._activeUser == null)
            {
                //Need to check if submitted valid serial user details
                //if so, create a new user
                if (this.CheckSerialUser(username, password))
                {
                    LogManager.GetCurrentClassLogger().Info("Valid serial user details provided, creating the new user.");
                    // This user is neither added to the list nor saved. It exists only as the
                    // active user until the next Login.
                    this._activeUser = this.CreateNewUser();
                    this._activeUser.Username = username;
                    this._activeUser.Password = password;
                    // Gives full User Management rights and leaves every other default area at
                    // None.
                    AccessRight userManagement = this._activeUser.AccessRights.FirstOrDefault(ar => ar.Area == "User Management");

                    if (userManagement == null)
                    {
                        userManagement = new AccessRight
                        {
                            Area = "User Management"
                        };
                        this._activeUser.AccessRights.Add(userManagement);
                    }
                    userManagement.Access = AccessLevel.Manage;
                }
            }

            return (this._activeUser != null, this._activeUser != null ? string.Empty : "Username or password incorrect");
        }
        public AccessLevel AreaAccess(string area)
        {
            // Returns None when nobody is logged in or the area is missing from the user's rights.
            return this._activeUser?.AccessRights.FirstOrDefault(a => a.Area == area)?.Access ?? AccessLevel.None;
        }
        /// <summary>
        /// Returns false when the license file is missing or any step throws, logging the cause.
        /// For example, a null password throws at Equals and ends up as false.
        /// </summary>
        private bool CheckSerialUser(string username, string password)
        {
            bool isSerialUser = false;

            try
            {
                var licenseFile = Path.Combine(this.Location, LicenseFile);
                if (File.Exists(licenseFile))
                {
                    var license = LicenseHelper.ReadLicense(licenseFile);

                    // The username must equal the license serial exactly.
                    if (username == license.SerialNumber)
                    {
                        var hash = this.ComputeHash(username);
                        isSerialUser = password.Equals(hash);
                    }
                }
                else
                    LogManager.GetCurrentClassLogger().Error("Failed to check for serial user, license file not found at " + licenseFile);
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex, "Failed to check for serial user.");
            }

            return isSerialUser;
        }
        /// <summary>
        /// Computes an HMAC-SHA256 over the ASCII bytes of the value, keyed with the ASCII bytes of
        /// the key. The 32-byte result becomes a 44-character Base64 string, which the password
        /// must match exactly.
        /// </summary>
        private string ComputeHash(string value)
        {
            using (var hmac = new HMACSHA256(this.GetBytes(SerialUserAuthKey)))
            {
                var result = hmac.ComputeHash(this.GetBytes(value));
                return this.GetString(result);
            }
        }
        private byte[] GetBytes(string value)
        {
            // Encoding.ASCII turns each non-ASCII character into '?'.
            return Encoding.ASCII.GetBytes(value);
        }
        private string GetString(byte[] value)
        {
            return Convert.ToBase64String(value);
        }
        #endregion

    }
}
