namespace ExitGames.Client.Photon.Chat
{

    /// <summary>
    /// Used to add options when creating Channels or when subscribing to not-yet existing ones.
    /// </summary>
    public class ChannelCreationOptions
    {
        /// <summary>
        /// Defaults are PublishSubscribers false and MaxSubscribers 0, which per the property docs
        /// means no server-side cap.
        /// </summary>
        public ChannelCreationOptions()
        {
            
        }

        /// <summary>
        /// Define if a Channel is meant to broadcast Published messages. It's an important permissions setting.
        /// </summary>
        public bool PublishSubscribers { get; set; }

        /// <summary>
        /// If greater than 0, this defines a server-side cap in the number of Users allowed in a given Channel.
        /// </summary>
        public int MaxSubscribers { get; set; }

        /// <summary>
        /// This is a single shared mutable instance. Setting its properties changes them for every
        /// later caller that passes Default.
        /// </summary>
        public static ChannelCreationOptions Default = new ChannelCreationOptions();
    }

    /// <summary>
    /// Well-known Channel properties that might prove to be useful for your Custom Data.
    /// </summary>
    public class ChannelWellKnownProperties
    {
        /// <summary>
        /// (255) Maximum users per Channel. If greater than 0, this parameter defines a server-side cap to the number of Users allowed in a given Channel.
        /// </summary>
        public const byte MaxSubscribers = 255;
        /// <summary>
        /// (254) Broadcasting option for a given Channel. <br />
        /// When PublishSubscribers is set to true, a client in a Channel can send Messages to all the other users in the same Channel without the need of being Subscribed to them.
        /// This is the chat equivalent to UDP broadcast in sockets.
        /// This option has to be set on Channel creation and cannot be modified (see <see cref="ChannelCreationOptions"/>).
        /// If ever used, it should either be used all the time, either be always off.
        /// </summary>
        public const byte PublishSubscribers = 254;
    }
}
