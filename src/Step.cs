namespace Rensato.Caldavio.Ui.Controls
{
    using System;

    /// <summary>
    /// Represents a step in a process.
    /// </summary>
    public class Step
    {
        /// <summary>
        /// This can be null when null is passed to the constructor. The parameterless constructor
        /// uses an empty string instead.
        /// </summary>
        private string text;

        /// <summary>
        /// Initializes a new instance of the <see cref="Step"/> class.
        /// </summary>
        public Step()
            : this(String.Empty)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Step"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        public Step(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Gets or sets the step text.
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
    }
}
