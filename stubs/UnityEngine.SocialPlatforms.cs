// Stand-in for Unity's UnityEngine.SocialPlatforms.ILocalUser; not Unity's code. Social, in
// UnityEngine.cs, hands out a user that is never signed in.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
