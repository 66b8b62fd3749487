/*
 * Models a MIDI status byte as one shared instance per message kind. Each instance pairs a value
 * with a mask that splits status from channel, plus a data length. whichData copies a matching
 * instance and stores the actual byte in the copy, and statusByte and channel then split that byte
 * using the mask. Equality compares masked status values using the left operand's mask, so an
 * instance can be compared with another instance or with a number.
 */
using System;

namespace MIDFileConverter.Data{
	using ALSTR=System.Collections.ArrayList;
	public class MIDIStatus{
		/** MIDIStatus	NO_CHANNEL	*/
		public const uint NO_CHANNEL=0xFFFFFFFF;
		/// <summary>
		/// Channel kinds use mask 0xF0, so their low nibble is a channel; system kinds use 0xFF and
		/// have no channel.
		/// </summary>
		public static MIDIStatus NOTE_OFF=new MIDIStatus(0x80,0xF0,2,"NOTE_OFF");
		public static MIDIStatus NOTE_ON=new MIDIStatus(0x90,0xF0,2,"NOTE_ON");
		public static MIDIStatus POLYPHONIC_KEYPRESSURE=new MIDIStatus(0xA0,0xF0,2,"POLYPHONIC_KEYPRESSURE");
		public static MIDIStatus CONTROL_CHANGE=new MIDIStatus(0xB0,0xF0,2,"CONTROL_CHANGE");
		public static MIDIStatus PROGRAM_CHANGE=new MIDIStatus(0xC0,0xF0,1,"PROGRAM_CHANGE");
		public static MIDIStatus CHANNEL_PRESSURE=new MIDIStatus(0xD0,0xF0,1,"CHANNEL_PRESSURE");
		public static MIDIStatus PITCHBEND_CHANGE=new MIDIStatus(0xE0,0xF0,2,"PITCHBEND_CHANGE");
		public static MIDIStatus EXCLUSIVE_MSG_BEGIN=new MIDIStatus(0xF0,0xFF,1,"EXCLUSIVE_MSG_BEGIN");
		public static MIDIStatus C_MIDI_TIMECODE=new MIDIStatus(0xF1,0xFF,1,"C_MIDI_TIMECODE");
		public static MIDIStatus C_SONG_POSITION_POINTER=new MIDIStatus(0xF2,0xFF,2,"C_SONG_POSITION_POINTER");
		public static MIDIStatus C_SONG_SELECT=new MIDIStatus(0xF3,0xFF,1,"C_SONG_SELECT");
		public static MIDIStatus C_TUNE_REQUEST=new MIDIStatus(0xF6,0xFF,0,"C_TUNE_REQUEST");
		public static MIDIStatus EXCLUSIVE_MSG_END=new MIDIStatus(0xF7,0xFF,0,"EXCLUSIVE_MSG_END");
		public static MIDIStatus R_TIMING_CLOCK=new MIDIStatus(0xF8,0xFF,0,"R_TIMING_CLOCK");
		public static MIDIStatus R_START=new MIDIStatus(0xFA,0xFF,0,"R_START");
		public static MIDIStatus R_STOP=new MIDIStatus(0xFB,0xFF,0,"R_STOP");
		public static MIDIStatus R_CONTINUE=new MIDIStatus(0xFC,0xFF,0,"R_CONTINUE");
		public static MIDIStatus R_ACTIVE_SENSING=new MIDIStatus(0xFE,0xFF,0,"R_ACTIVE_SENSING");
		public static MIDIStatus META_EVENT=new MIDIStatus(0xFF,0xFF,0,"META_EVENT");
		/** MIDIStatus	DATA2_MASK	*/
		public const uint DATA2_MASK=0x7F;
		/** MIDIStatus	DATA2_OFF	*/
		public const uint DATA2_OFF=0x00;
		/** MIDIStatus	DATA2_ON	*/
		public const uint DATA2_ON=0x7F;
		public const uint MTHD_H=0x4D546864;
		public const uint MTHD_L=0x00000006;
		public const uint MTRK=0x4D54726B;
		public const uint END_OF_TRACK=0x00FF2F00;
		private static ALSTR alList=null;
		private string name;
		private uint num;
		public uint substatus;
		public int dataLength;
		public uint messageMask;
		/// <summary>
		/// Private, so new instances come only from the static fields and from clone.
		/// </summary>
		private MIDIStatus(uint num,uint msgmask,int datalen,string sNm){
			this.num=num;
			messageMask=msgmask;
			dataLength=datalen;
			name=sNm;
		}
		/// <summary>
		/// Returns a fresh copy of the matching shared status that holds st itself, so a channel
		/// message keeps its channel, or null if nothing matches. Matching goes through
		/// ArrayList.IndexOf, so it depends on how equality between the boxed argument and
		/// MIDIStatus entries resolves.
		/// </summary>
		public static MIDIStatus whichData(uint st){
			if(alList==null){
				alList=new ALSTR();
				alList.Add(NOTE_ON);
				alList.Add(NOTE_OFF);
				alList.Add(POLYPHONIC_KEYPRESSURE);
				alList.Add(CONTROL_CHANGE);
				alList.Add(PROGRAM_CHANGE);
				alList.Add(CHANNEL_PRESSURE);
				alList.Add(PITCHBEND_CHANGE);
				alList.Add(EXCLUSIVE_MSG_BEGIN);
				alList.Add(C_MIDI_TIMECODE);
				alList.Add(C_SONG_POSITION_POINTER);
				alList.Add(C_SONG_SELECT);
				alList.Add(C_TUNE_REQUEST);
				alList.Add(EXCLUSIVE_MSG_END);
				alList.Add(R_TIMING_CLOCK);
				alList.Add(R_START);
				alList.Add(R_STOP);
				alList.Add(R_CONTINUE);
				alList.Add(R_ACTIVE_SENSING);
				alList.Add(META_EVENT);
			}
			int idx=alList.IndexOf(st);
			if(idx<0){
				return null;
			}
			MIDIStatus ms=((MIDIStatus)(alList[idx])).clone();
			ms.num=st;
			return ms;
		}
		/// <summary>
		/// Masks off the channel: num 0x93 with mask 0xF0 gives 0x90, and a byte under mask 0xFF
		/// comes back unchanged.
		/// </summary>
		public uint statusByte{
			get{
				return num&messageMask;
			}
		}
		public uint channel{
			get{
				// A full 0xFF mask marks a message with no channel nibble.
				if(messageMask==0xFF){
					return NO_CHANNEL;
				}else{
					// ~0xF0 is 0xFFFFFF0F, so num 0x93 yields channel 3.
					return num&(~messageMask);
				}
			}
		}
		/// <summary>
		/// Copies all four fields, so whichData can overwrite num on the copy without touching the
		/// shared instance.
		/// </summary>
		public MIDIStatus clone(){
			return new MIDIStatus(num,messageMask,dataLength,name);
		}
		/// <summary>
		/// Casting to object keeps the null checks from recursing into this operator. The right
		/// side is reduced with the left side's mask, so NOTE_ON == 0x93u compares 0x90 with 0x93
		/// &amp; 0xF0 and is true.
		/// </summary>
		public static bool operator==(MIDIStatus o1,object o2){
			if(((object)o1==null)&&(o2==null)){
				return true;
			}
			if((((object)o1==null)&&(o2!=null))||
				(((object)o1!=null)&&(o2==null))){
				return false;
			}
			uint tmp=o1.messageMask;
			return(parseArg(o1,tmp)==parseArg(o2,tmp));
		}
		public static bool operator!=(MIDIStatus o1,object o2){
			if(((object)o1==null)&&(o2==null)){
				return false;
			}
			if((((object)o1==null)&&(o2!=null))||
				(((object)o1!=null)&&(o2==null))){
				return true;
			}
			uint tmp=o1.messageMask;
			return(!(parseArg(o1,tmp)==parseArg(o2,tmp)));
		}
		/// <summary>
		/// Reduces an operand to a status value. A MIDIStatus yields its own statusByte and ignores
		/// mask. Anything else is parsed from its ToString text, first as int, then as uint, before
		/// masking: -1 wraps to 0xFFFFFFFF, and values above int.MaxValue fall to the uint branch.
		/// Text that parses as neither throws ArgumentException.
		/// </summary>
		private static uint parseArg(object obj,uint mask){
			uint odat=0;
			if(typeof(MIDIStatus)==obj.GetType()){
				odat=((MIDIStatus)obj).statusByte;
			}else{
				int int1=0;
				uint uint1=0;
				if(int.TryParse(obj.ToString(),out int1)){
					odat=((uint)int1)&mask;
				}else if(uint.TryParse(obj.ToString(),out uint1)){
					odat=uint1&mask;
				}else{
					throw new ArgumentException("can't compare: "+obj);
				}
			}
			return odat;
		}
		/// <summary>
		/// Delegates to the operator, so Equals returns false for null and throws for an operand
		/// whose text parses as no number.
		/// </summary>
		public override bool Equals(object obj){
			return this==obj;
		}
		public override string ToString(){
			if(name==null){
				return "Unknown";
			}else{
				return name;
			}
		}
		public override int GetHashCode(){
			return base.GetHashCode();
		}
	}
}
