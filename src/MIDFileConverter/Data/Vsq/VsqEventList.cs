/*
 * Keeps ticks and event items in two parallel lists in insertion order, along with the furthest
 * end tick seen. addParams writes one tick-to-name entry per event, then an "EOS" entry at that
 * end tick.
 */
using System;
using System.Collections;

namespace MIDFileConverter.Data.Vsq
{
    public class VsqEventList : AbstractVsqData
    {
        private ArrayList alTicks;
        private ArrayList alEvents;
        private uint endTick;

        public VsqEventList() : base()
        {
            alTicks = new ArrayList();
            alEvents = new ArrayList();
        }
        public void addEvent(uint tick, VsqEventItem ve)
        {
            alTicks.Add(tick);
            alEvents.Add(ve);
            // An event at tick 480 with length 240 ends at 720, which becomes endTick if nothing
            // ends later.
            uint end = tick + (uint)ve.length;
            if (endTick < end) endTick = end;
        }
        public void clear()
        {
            alTicks.Clear();
            alEvents.Clear();
            // Resetting endTick makes the next batch measure its end from zero.
            endTick = 0;
        }
        public override String getName()
        {
            return "EventList";
        }
        public VsqEventItem[] getAllEvents()
        {
            return (VsqEventItem[])alEvents.ToArray(typeof(VsqEventItem));
        }
        protected override void addParams()
        {
            for (int i = 0; i < alEvents.Count; i++)
            {
                uint tick = (uint)alTicks[i];
                VsqEventItem ve = (VsqEventItem)alEvents[i];
                addString("" + tick, ve.getName());
            }
            addString("" + endTick, "EOS");
        }
    }
}
