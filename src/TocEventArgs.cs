using System;
using System.Collections.Generic;
using LANNOLOR.Chart.TOC.Interface;

namespace LANNOLOR.Chart.TOC
{
    /// <summary>
    /// EventArgs to provide a summary information about changes made in a Table of content.
    /// </summary>
    public class TocEventArgs : EventArgs  
    {
        /// <summary>
        /// Fields are fixed at construction; unset ones keep their default values.
        /// </summary>
        private readonly Trigger _trigger;
        private readonly Grouping _grouping;
        /// <summary>
        /// The items list is empty unless the grouping-and-items constructor replaces it.
        /// </summary>
        private readonly IList<IStyleAppearance> _items = new List<IStyleAppearance>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TocEventArgs"/> class.
        /// </summary>
        public TocEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TocEventArgs" /> class.
        /// </summary>
        /// <param name="trigger">The trigger.</param>
        public TocEventArgs(Trigger trigger) : this()
        {
            _trigger = trigger;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TocEventArgs" /> class.
        /// </summary>
        /// <param name="trigger">The trigger.</param>
        /// <param name="grouping">The grouping.</param>
        public TocEventArgs(Trigger trigger, Grouping grouping) : this(trigger)
        {
            _grouping = grouping;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TocEventArgs" /> class.
        /// </summary>
        /// <param name="grouping">The grouping.</param>
        /// <param name="items">The items.</param>
        public TocEventArgs(Grouping grouping, IList<IStyleAppearance> items)
        {
            _grouping = grouping;
            // Stores the caller's list itself, so later changes by the caller show through Items,
            // and a null argument makes Items null.
            _items = items;
        }

        /// <summary>
        /// Gets the Trigger.
        /// </summary>
        public Trigger Trigger
        {
            get { return _trigger; }
        }

        /// <summary>
        /// Gets the grouping.
        /// </summary>
        public Grouping Grouping
        {
            get { return _grouping; }
        }

        /// <summary>
        /// Gets the items (StyleAppearances).
        /// </summary>
        public IList<IStyleAppearance> Items
        {
            get { return _items; }
        }
    }
}
