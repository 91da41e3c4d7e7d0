namespace Rensato.Caldavio.Ui.Controls
{
    using System;

    /// <summary>
    /// Provides data for the <see cref="PlaybackEventHandler"/> event.
    /// </summary>
    public class PlaybackEventArgs : EventArgs
    {
        /// <summary>
        /// The type of the command which triggers the event.
        /// </summary>
        private readonly CommandType type;

        /// <summary>
        /// This holds the speed as it was when the event was raised. Later changes on the
        /// controller do not affect it.
        /// </summary>
        private readonly PlaySpeed playSpeed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlaybackEventArgs"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        public PlaybackEventArgs(CommandType type, PlaySpeed playSpeed)
        {
            this.type = type;
            this.playSpeed = playSpeed;
        }

        /// <summary>
        /// Gets the type of the media playback command.
        /// </summary>
        public CommandType CommandType
        {
            get { return this.type; }
        }

        /// <summary>
        /// For Play this is always Forward, and for the skip-back commands it is the unchanged
        /// current speed.
        /// </summary>
        public PlaySpeed PlaySpeed
        {
            get { return this.playSpeed; }
        }

    }
}
