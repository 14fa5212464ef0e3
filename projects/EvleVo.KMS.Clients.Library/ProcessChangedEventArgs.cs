namespace EvleVo.KMS.Clients
{
    using System;

    /// <summary>
    /// Progress payload for long-running work, holding the current step, the total and a status
    /// message.
    /// </summary>
    public class ProcessChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the max value.
        /// </summary>
        /// <value>
        /// The max value.
        /// </value>
        public int MaxValue { get; private set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public int Value { get; private set; }

        /// <summary>
        /// Gets the percentage progress.
        /// </summary>
        /// <value>
        /// The percentage progress.
        /// </value>
        public float PercentageProgress
        {
            get
            {
                // The result is a fraction from 0 to 1, not a percentage, e.g. 3 of 12 gives 0.25.
                // A MaxValue of 0 gives Infinity or NaN as a float result rather than throwing.
                return this.Value / (float)this.MaxValue;
            }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; private set; }            

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessChangedEventArgs"/> class.
        /// </summary>
        /// <param name="maxValue">The max value.</param>
        /// <param name="value">The value.</param>
        /// <param name="message">The message.</param>
        public ProcessChangedEventArgs(int maxValue, int value, string message)
        {
            this.MaxValue = maxValue;
            this.Value = value;
            this.Message = message;
        }
    }
}
