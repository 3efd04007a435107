/*
 * Exposes a read-only view of an account record deserialized from JSON, plus whether it came from
 * cache. Link queries scan the record's links list and match the service type string; the specific
 * checks also match the internal id. The Facebook and Google Play helpers just pass the fixed type
 * names "facebook" and "googleplay". New links are appended through AddSerice, which leaves the
 * list unchanged when that type and internal id are already linked.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace BackOfficeSDK
{
    public class Account
    {
        public bool IsCached { get; internal set; }

        public long Id => internalAccount.id;
        public string Token => internalAccount.token;
        public bool IsRegistered => internalAccount.isRegistered;

        /// <summary>
        /// Lowercase members are obsolete aliases that forward to the PascalCase properties.
        /// </summary>
        [System.Obsolete("Use Account." + nameof(Id) + " property instead")]
        public long id => Id;
        [System.Obsolete("Use Account." + nameof(Token) + " property instead")]
        public string token => Token;
        [System.Obsolete("Use Account." + nameof(IsRegistered) + " property instead")]
        public bool isRegistered => IsRegistered;
        [System.Obsolete("Use Account." + nameof(IsCached) + " property instead")]
        public bool isCached => IsCached;

        internal readonly InternalAccount internalAccount;

        internal Account(InternalAccount internalAccount, bool isCached)
        {
            this.internalAccount = internalAccount;
            IsCached = isCached;
        }

        public bool IsFacebookLinked(string facebookId)
        {
            return IsServiceLinked("facebook", facebookId);
        }

		public bool IsAnyFacebookLinked()
		{
			return IsAnyAccountLinked("facebook");
		}

        public bool IsGooglePlayLinked(string googlePlayId)
        {
            return IsServiceLinked("googleplay", googlePlayId);
        }

		public bool IsAnyGooglePlayLinked()
		{
			return IsAnyAccountLinked("googleplay");
		}

		internal void AddSerice(UserServiceData newService)
		{
			// Nothing changes when the same type and internal id are already linked; otherwise
			// entries with the same type and id are removed before appending, so that pair appears
			// once.
			if (!IsServiceLinked(newService.type, newService.internalId))
			{
				// The list may be null after deserialization, since the key is optional, so it is
				// created on first add.
				if (internalAccount.links == null)
					internalAccount.links = new List<UserServiceData>();
				
				internalAccount.links.RemoveAll(x => x.type == newService.type && x.id == newService.id);
				internalAccount.links.Add(newService);
			}
		}

		/// <summary>
		/// serviceType and internalId must not be null, because Equals is called on them; a null
		/// links list simply yields false.
		/// </summary>
		internal bool IsServiceLinked(string serviceType, string internalId)
		{
			if (internalAccount.links != null)
			{
				for (int i = 0; i < internalAccount.links.Count; i++)
				{
					var item = internalAccount.links[i];
					if (serviceType.Equals(item.type) && internalId.Equals(item.internalId))
						return true;
				}
			}
			return false;
		}

		internal bool IsAnyAccountLinked(string serviceType)
		{
			if (internalAccount.links != null)
			{
				for (int i = 0; i < internalAccount.links.Count; i++)
				{
					var item = internalAccount.links[i];
					if (serviceType.Equals(item.type))
						return true;
				}
			}
			return false;
		}
    }

	[JsonObject(MemberSerialization.OptIn)]
	internal class InternalAccount
	{
		[JsonProperty(PropertyName = "id")]
		public long id;
		[JsonProperty(PropertyName = "tk")]
		public string token;
		[JsonProperty(PropertyName = "on")]
		public bool isRegistered;

		[JsonProperty(PropertyName = "email", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string email;
		[JsonProperty(PropertyName = "apps", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public UserApplicationData[] applications;
		[JsonProperty(PropertyName = "links", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public List<UserServiceData> links;
		[JsonProperty(PropertyName = "cv", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public int cacheVersion;
	}
}
