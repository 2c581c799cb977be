using System;

namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    /// <summary>
    /// Class wrapping string and object
    /// </summary>
    internal class DisplayItem
    {
        #region Constructors
        /// <summary>
        /// Constructor. Throws ArgumentNullException if parameter is null
        /// </summary>
        /// <param name="stringRepresentation">String representation of object</param>
        /// <param name="item">Object linked to this string representation</param>
        public DisplayItem(string stringRepresentation, object item)
        {
            if (stringRepresentation == null)
            {
                throw new ArgumentNullException("stringRepresentation");
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.StringRepresentation = stringRepresentation;
            this.Item = item;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets string representation of this item
        /// </summary>
        public string StringRepresentation { get; private set; }

        /// <summary>
        /// Gets object linked to this item
        /// </summary>
        public object Item { get; private set; }

        #endregion

        #region Methods
        /// <summary>
        /// Returns human - readable string representation of this object
        /// </summary>
        /// <returns>Human readable stuff</returns>
        public override string ToString()
        {
            return this.StringRepresentation;
        }

        /// <summary>
        /// Overrides Equals
        /// </summary>
        /// <param name="obj">Object to compare to</param>
        /// <returns>True if this == obj, false if not</returns>
        public override bool Equals(object obj)
        {
            // Exact type match keeps equality symmetric if a subclass ever overrides Equals.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            DisplayItem other = (DisplayItem)obj;
            // Two items are equal when their texts match, even if they wrap different objects.
            return this.StringRepresentation == other.StringRepresentation;
        }

        /// <summary>
        /// Overrides GetHashCode
        /// </summary>
        /// <returns>Hash code number</returns>
        public override int GetHashCode()
        {
            // Hashes the same text that Equals compares, so equal items land in the same hash
            // bucket.
            return this.StringRepresentation.GetHashCode();
        }
        #endregion
    }
}
