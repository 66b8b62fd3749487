/*
 * Event arguments that carry one track index in a public field.
 */
using System;

namespace MIDFileConverter
{
    public class ChangeedLirycsEvent : EventArgs
    {
        public int selectedTrack;
    }
}
