// Stand-in for Unity's social API (UnityEngine.SocialPlatforms): the local user interfaces that Social hands out.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
