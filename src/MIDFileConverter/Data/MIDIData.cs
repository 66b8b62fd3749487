/*
 * Defines numeric codes for MIDI control changes, channel mode messages, exclusive ids and meta
 * event types, with lookups that check a code against these sets and map it to its constant's
 * name. Each lookup builds its static table on its first call and reuses it afterward, so no setup
 * call is needed. The what...Is methods return the code itself when it is in the set and UNKNOWN
 * otherwise. The get...Name methods return the name string or null. Callers pick the method by
 * context, since one number can sit in several sets, such as 0 as both a control and a meta code.
 */
using System;
using System.Collections;

namespace MIDFileConverter.Data{
	using ALSTR=ArrayList;
	/// <summary>
	/// Holds only static and const members, so an instance carries no state.
	/// </summary>
	public class MIDIData{
		/** UNKNOWN */
		public const uint UNKNOWN=0xFFFFFFFF;
		/** CC_BANK_SELECT_MSB	*/
		public const uint CC_BANK_SELECT_MSB=0;
		/** CC_MODURATION_DEPTH_MSB	*/
		public const uint CC_MODURATION_DEPTH_MSB=1;
		/** CC_BREATH_TYPE_MSB	*/
		public const uint CC_BREATH_TYPE_MSB=2;
		/** CC_FOOT_TYPE_MSB	*/
		public const uint CC_FOOT_TYPE_MSB=4;
		/** CC_POLTAMENT_TIME_MSB	*/
		public const uint CC_POLTAMENT_TIME_MSB=5;
		/** CC_DATA_ENTRY_MSB	*/
		public const uint CC_DATA_ENTRY_MSB=6;
		/** CC_MAIN_VOLUME_MSB	*/
		public const uint CC_MAIN_VOLUME_MSB=7;
		/** CC_BALANCE_CTRL_MSB	*/
		public const uint CC_BALANCE_CTRL_MSB=8;
		/** CC_PANPOT_MSB	*/
		public const uint CC_PANPOT_MSB=10;
		/** CC_EXPRESSION_MSB	*/
		public const uint CC_EXPRESSION_MSB=11;
		/** CC_PURPOSE1_MSB	*/
		public const uint CC_PURPOSE1_MSB=16;
		/** CC_PURPOSE2_MSB	*/
		public const uint CC_PURPOSE2_MSB=17;
		/** CC_PURPOSE3_MSB	*/
		public const uint CC_PURPOSE3_MSB=18;
		/** CC_PURPOSE4_MSB	*/
		public const uint CC_PURPOSE4_MSB=19;
		/** CC_PURPOSE5_MSB	*/
		public const uint CC_PURPOSE5_MSB=20;
		/** CC_PURPOSE6_MSB	*/
		public const uint CC_PURPOSE6_MSB=21;
		/** CC_PURPOSE7_MSB	*/
		public const uint CC_PURPOSE7_MSB=22;
		/** CC_PURPOSE8_MSB	*/
		public const uint CC_PURPOSE8_MSB=23;
		/** CC_PURPOSE9_MSB	*/
		public const uint CC_PURPOSE9_MSB=24;
		/** CC_PURPOSE10_MSB	*/
		public const uint CC_PURPOSE10_MSB=25;
		/** CC_PURPOSE11_MSB	*/
		public const uint CC_PURPOSE11_MSB=26;
		/** CC_PURPOSE12_MSB	*/
		public const uint CC_PURPOSE12_MSB=27;
		/** CC_PURPOSE13_MSB	*/
		public const uint CC_PURPOSE13_MSB=28;
		/** CC_PURPOSE14_MSB	*/
		public const uint CC_PURPOSE14_MSB=29;
		/** CC_PURPOSE15_MSB	*/
		public const uint CC_PURPOSE15_MSB=30;
		/** CC_PURPOSE16_MSB	*/
		public const uint CC_PURPOSE16_MSB=31;
		/** CC_BANK_SELECT_LSB	*/
		public const uint CC_BANK_SELECT_LSB=32;
		/** CC_MODURATION_DEPTH_LSB	*/
		public const uint CC_MODURATION_DEPTH_LSB=33;
		/** CC_BREATH_TYPE_LSB	*/
		public const uint CC_BREATH_TYPE_LSB=34;
		/** CC_FOOT_TYPE_LSB	*/
		public const uint CC_FOOT_TYPE_LSB=36;
		/** CC_POLTAMENT_TIME_LSB	*/
		public const uint CC_POLTAMENT_TIME_LSB=37;
		/** CC_DATA_ENTRY_LSB	*/
		public const uint CC_DATA_ENTRY_LSB=38;
		/** CC_MAIN_VOLUME_LSB	*/
		public const uint CC_MAIN_VOLUME_LSB=39;
		/** CC_BALANCE_CTRL_LSB	*/
		public const uint CC_BALANCE_CTRL_LSB=40;
		/** CC_PANPOT_LSB	*/
		public const uint CC_PANPOT_LSB=42;
		/** CC_EXPRESSION_LSB	*/
		public const uint CC_EXPRESSION_LSB=43;
		/** CC_PURPOSE1_LSB	*/
		public const uint CC_PURPOSE1_LSB=48;
		/** CC_PURPOSE2_LSB	*/
		public const uint CC_PURPOSE2_LSB=49;
		/** CC_PURPOSE3_LSB	*/
		public const uint CC_PURPOSE3_LSB=50;
		/** CC_PURPOSE4_LSB	*/
		public const uint CC_PURPOSE4_LSB=51;
		/** CC_PURPOSE5_LSB	*/
		public const uint CC_PURPOSE5_LSB=52;
		/** CC_PURPOSE6_LSB	*/
		public const uint CC_PURPOSE6_LSB=53;
		/** CC_PURPOSE7_LSB	*/
		public const uint CC_PURPOSE7_LSB=54;
		/** CC_PURPOSE8_LSB	*/
		public const uint CC_PURPOSE8_LSB=55;
		/** CC_PURPOSE9_LSB	*/
		public const uint CC_PURPOSE9_LSB=56;
		/** CC_PURPOSE10_LSB	*/
		public const uint CC_PURPOSE10_LSB=57;
		/** CC_PURPOSE11_LSB	*/
		public const uint CC_PURPOSE11_LSB=58;
		/** CC_PURPOSE12_LSB	*/
		public const uint CC_PURPOSE12_LSB=59;
		/** CC_PURPOSE13_LSB	*/
		public const uint CC_PURPOSE13_LSB=60;
		/** CC_PURPOSE14_LSB	*/
		public const uint CC_PURPOSE14_LSB=61;
		/** CC_PURPOSE15_LSB	*/
		public const uint CC_PURPOSE15_LSB=62;
		/** CC_PURPOSE16_LSB	*/
		public const uint CC_PURPOSE16_LSB=63;
		/** CC_FLAG_HOLD1	*/
		public const uint CC_FLAG_HOLD1=64;
		/** CC_FLAG_POLTAMENT	*/
		public const uint CC_FLAG_POLTAMENT=65;
		/** CC_FLAG_SOSTENUT	*/
		public const uint CC_FLAG_SOSTENUT=66;
		/** CC_FLAG_SOFTPEDDAL	*/
		public const uint CC_FLAG_SOFTPEDDAL=67;
		/** CC_FLAG_HOLD2	*/
		public const uint CC_FLAG_HOLD2=69;
		/** CC_OTHER_PARAM1	*/
		public const uint CC_OTHER_PARAM1=70;
		/** CC_OTHER_PARAM2	*/
		public const uint CC_OTHER_PARAM2=71;
		/** CC_OTHER_PARAM3	*/
		public const uint CC_OTHER_PARAM3=72;
		/** CC_OTHER_PARAM4	*/
		public const uint CC_OTHER_PARAM4=73;
		/** CC_OTHER_PARAM5	*/
		public const uint CC_OTHER_PARAM5=74;
		/** CC_OTHER_PARAM6	*/
		public const uint CC_OTHER_PARAM6=75;
		/** CC_OTHER_PARAM7	*/
		public const uint CC_OTHER_PARAM7=76;
		/** CC_OTHER_PARAM8	*/
		public const uint CC_OTHER_PARAM8=77;
		/** CC_OTHER_PARAM9	*/
		public const uint CC_OTHER_PARAM9=78;
		/** CC_OTHER_PARAM10	*/
		public const uint CC_OTHER_PARAM10=79;
		/** CC_FLAG_PURPOSE1	*/
		public const uint CC_FLAG_PURPOSE1=80;
		/** CC_FLAG_PURPOSE2	*/
		public const uint CC_FLAG_PURPOSE2=81;
		/** CC_FLAG_PURPOSE3	*/
		public const uint CC_FLAG_PURPOSE3=82;
		/** CC_FLAG_PURPOSE4	*/
		public const uint CC_FLAG_PURPOSE4=83;
		/** CC_FLAG_EXT_EFFECT	*/
		public const uint CC_FLAG_EXT_EFFECT=91;
		/** CC_FLAG_TREMOLLO	*/
		public const uint CC_FLAG_TREMOLLO=92;
		/** CC_FLAG_CHORUS	*/
		public const uint CC_FLAG_CHORUS=93;
		/** CC_FLAG_SELESTE	*/
		public const uint CC_FLAG_SELESTE=94;
		/** CC_FLAG_PHASER	*/
		public const uint CC_FLAG_PHASER=95;
		/** CC_FLAG_DATA_INC	*/
		public const uint CC_FLAG_DATA_INC=96;
		/** CC_FLAG_DATA_DEC	*/
		public const uint CC_FLAG_DATA_DEC=97;
		/** CC_NRPN_LSB	*/
		public const uint CC_NRPN_LSB=98;
		/** CC_NRPN_MSB	*/
		public const uint CC_NRPN_MSB=99;
		/** CC_RPN_LSB	*/
		public const uint CC_RPN_LSB=100;
		/** CC_RPN_MSB	*/
		public const uint CC_RPN_MSB=101;
		/** MODE_ALL_SOUNDOFF	*/
		public const uint MODE_ALL_SOUNDOFF=120;
		/** MODE_RESET_ALL_CTRL	*/
		public const uint MODE_RESET_ALL_CTRL=121;
		/** MODE_LOCAL_CTRL	*/
		public const uint MODE_LOCAL_CTRL=122;
		/** MODE_ALL_NOTEOFF	*/
		public const uint MODE_ALL_NOTEOFF=123;
		/** MODE_OMNI_MODEOFF	*/
		public const uint MODE_OMNI_MODEOFF=124;
		/** MODE_OMNI_MODEON	*/
		public const uint MODE_OMNI_MODEON=125;
		/** MODE_MONO_MODEON	*/
		public const uint MODE_MONO_MODEON=126;
		/** MODE_POLY_MODEON	*/
		public const uint MODE_POLY_MODEON=127;
		/** EX_NON_REALTIME_EXCLUSIVE	*/
		public const uint EX_NON_REALTIME_EXCLUSIVE=126;
		/** EX_REALTIME_UNIVERSAL_EXCLUSIVE	*/
		public const uint EX_REALTIME_UNIVERSAL_EXCLUSIVE=127;
		/** META_SEQNUM	*/
		public const uint META_SEQNUM=0;
		/** META_TEXT	*/
		public const uint META_TEXT=1;
		/** META_COPYRIGHT	*/
		public const uint META_COPYRIGHT=2;
		/** META_TRACKNAME	*/
		public const uint META_TRACKNAME=3;
		/** META_PROGNAME	*/
		public const uint META_PROGNAME=4;
		/** META_LIRYCS	*/
		public const uint META_LIRYCS=5;
		/** META_MARKER	*/
		public const uint META_MARKER=6;
		/** META_CUEPOINT	*/
		public const uint META_CUEPOINT=7;
		/** META_PRG_NAME_RP019	*/
		public const uint META_PRG_NAME_RP019=8;
		/** META_DEV_NAME_RP019	*/
		public const uint META_DEV_NAME_RP019=9;
		/** META_CHG_PREFIX_V10	*/
		public const uint META_CHG_PREFIX_V10=0x20;
		/** META_PORT_UNSMF	*/
		public const uint META_PORT_UNSMF=0x21;
		/** META_END_OF_TRACK	*/
		public const uint META_END_OF_TRACK=0x2f;
		/** META_TEMPO	*/
		public const uint META_TEMPO=0x51;
		/** META_SMPTE_OFFSET	*/
		public const uint META_SMPTE_OFFSET=0x54;
		/** META_BEATS	*/
		public const uint META_BEATS=0x58;
		/** META_SCALES	*/
		public const uint META_SCALES=0x59;
		/** META_SEQUENCER_FIXED_META	*/
		public const uint META_SEQUENCER_FIXED_META=0x7f;
		/// <summary>
		/// Control change codes for whatCcIs, stored as boxed uint values; null until the first
		/// call fills it.
		/// </summary>
		private static ALSTR alCc=null;
		/// <summary>
		/// Mode codes 120 to 127 for whatModeIs, filled on the first call.
		/// </summary>
		private static ALSTR alMode=null;
		/// <summary>
		/// Meta event codes for whatMetaIs, filled on the first call.
		/// </summary>
		private static ALSTR alMeta=null;
		/// <summary>
		/// Code-to-name table for getCcName, keyed by boxed int, so a lookup must cast to int
		/// before indexing.
		/// </summary>
		private static Hashtable htCcNm=null;
		/// <summary>
		/// Code-to-name table for getModeName, keyed by boxed int like htCcNm.
		/// </summary>
		private static Hashtable htModeNm=null;
		/// <summary>
		/// Code-to-name table for getMetaName, keyed by boxed uint, unlike the other two name
		/// tables.
		/// </summary>
		private static Hashtable htMetaNm=null;
		/// <summary>
		/// Checks c against the control change set and returns c unchanged when it is present, or
		/// UNKNOWN when it is absent. For example, 7 returns 7, while 3 and 102 both return UNKNOWN
		/// because neither is listed. The result echoes the input after validation rather than
		/// naming a category.
		/// </summary>
		public static uint whatCcIs(uint c){
			if(alCc==null){
				alCc=new ALSTR();
				// Every entry carries the u suffix because ArrayList.IndexOf compares boxed values
				// with Equals, which is type-sensitive: a boxed int 7 never equals a boxed uint 7,
				// so an int entry would never match a uint argument.
				alCc.Add(0u);
				alCc.Add(1u);
				alCc.Add(2u);
				alCc.Add(4u);
				alCc.Add(5u);
				alCc.Add(6u);
				alCc.Add(7u);
				alCc.Add(8u);
				alCc.Add(10u);
				alCc.Add(11u);
				alCc.Add(16u);
				alCc.Add(17u);
				alCc.Add(18u);
				alCc.Add(19u);
				alCc.Add(20u);
				alCc.Add(21u);
				alCc.Add(22u);
				alCc.Add(23u);
				alCc.Add(24u);
				alCc.Add(25u);
				alCc.Add(26u);
				alCc.Add(27u);
				alCc.Add(28u);
				alCc.Add(29u);
				alCc.Add(30u);
				alCc.Add(31u);
				alCc.Add(32u);
				alCc.Add(33u);
				alCc.Add(34u);
				alCc.Add(36u);
				alCc.Add(37u);
				alCc.Add(38u);
				alCc.Add(39u);
				alCc.Add(40u);
				alCc.Add(42u);
				alCc.Add(43u);
				alCc.Add(48u);
				alCc.Add(49u);
				alCc.Add(50u);
				alCc.Add(51u);
				alCc.Add(52u);
				alCc.Add(53u);
				alCc.Add(54u);
				alCc.Add(55u);
				alCc.Add(56u);
				alCc.Add(57u);
				alCc.Add(58u);
				alCc.Add(59u);
				alCc.Add(60u);
				alCc.Add(61u);
				alCc.Add(62u);
				alCc.Add(63u);
				alCc.Add(64u);
				alCc.Add(65u);
				alCc.Add(66u);
				alCc.Add(67u);
				alCc.Add(69u);
				alCc.Add(70u);
				alCc.Add(71u);
				alCc.Add(72u);
				alCc.Add(73u);
				alCc.Add(74u);
				alCc.Add(75u);
				alCc.Add(76u);
				alCc.Add(77u);
				alCc.Add(78u);
				alCc.Add(79u);
				alCc.Add(80u);
				alCc.Add(81u);
				alCc.Add(82u);
				alCc.Add(83u);
				alCc.Add(91u);
				alCc.Add(92u);
				alCc.Add(93u);
				alCc.Add(94u);
				alCc.Add(95u);
				alCc.Add(96u);
				alCc.Add(97u);
				alCc.Add(98u);
				alCc.Add(99u);
				alCc.Add(100u);
				alCc.Add(101u);
			}
			// Linear scan of the list; c is boxed as uint here, which matches the stored entries.
			int idx=alCc.IndexOf(c);
			if(idx<0){
				return UNKNOWN;
			}
			// The stored element equals c, so the method returns either c or UNKNOWN.
			return(uint)(alCc[idx]);
		}
		/// <summary>
		/// Applies the same echo check as whatCcIs to the mode range: 120 to 127 return themselves
		/// and anything else returns UNKNOWN, so 119 gives UNKNOWN.
		/// </summary>
		public static uint whatModeIs(uint c){
			if(alMode==null){
				alMode=new ALSTR();
				alMode.Add(120u);
				alMode.Add(121u);
				alMode.Add(122u);
				alMode.Add(123u);
				alMode.Add(124u);
				alMode.Add(125u);
				alMode.Add(126u);
				alMode.Add(127u);
			}
			int idx=alMode.IndexOf(c);
			if(idx<0){
				return UNKNOWN;
			}
			return(uint)(alMode[idx]);
		}
		/// <summary>
		/// Applies the same echo check to meta event types. The set is sparse, so 0x2f returns 0x2f
		/// while 0x30 returns UNKNOWN.
		/// </summary>
		public static uint whatMetaIs(uint c){
			if(alMeta==null){
				alMeta=new ALSTR();
				alMeta.Add(0u);
				alMeta.Add(1u);
				alMeta.Add(2u);
				alMeta.Add(3u);
				alMeta.Add(4u);
				alMeta.Add(5u);
				alMeta.Add(6u);
				alMeta.Add(7u);
				alMeta.Add(8u);
				alMeta.Add(9u);
				alMeta.Add(0x20u);
				alMeta.Add(0x21u);
				alMeta.Add(0x2fu);
				alMeta.Add(0x51u);
				alMeta.Add(0x54u);
				alMeta.Add(0x58u);
				alMeta.Add(0x59u);
				alMeta.Add(0x7fu);
			}
			int idx=alMeta.IndexOf(c);
			if(idx<0){
				return UNKNOWN;
			}
			return(uint)(alMeta[idx]);
		}
		/// <summary>
		/// Maps a control change code to its constant's name, or returns null when the code has no
		/// entry, because the Hashtable indexer yields null for a missing key. This table is
		/// smaller than the set in whatCcIs: codes 20 to 31, 52 to 63 and 70 to 79 have no entry.
		/// For example, 20 passes whatCcIs but maps to null here.
		/// </summary>
		public static string getCcName(uint c){
			if(htCcNm==null){
				htCcNm=new Hashtable();
				// Hashtable.Add throws on a duplicate key, so each code may appear only once, and
				// keys must stay int to match the cast in the lookup.
				htCcNm.Add(0,"CC_BANK_SELECT_MSB");
				htCcNm.Add(1,"CC_MODURATION_DEPTH_MSB");
				htCcNm.Add(2,"CC_BREATH_TYPE_MSB");
				htCcNm.Add(4,"CC_FOOT_TYPE_MSB");
				htCcNm.Add(5,"CC_POLTAMENT_TIME_MSB");
				htCcNm.Add(6,"CC_DATA_ENTRY_MSB");
				htCcNm.Add(7,"CC_MAIN_VOLUME_MSB");
				htCcNm.Add(8,"CC_BALANCE_CTRL_MSB");
				htCcNm.Add(10,"CC_PANPOT_MSB");
				htCcNm.Add(11,"CC_EXPRESSION_MSB");
				htCcNm.Add(16,"CC_PURPOSE1_MSB");
				htCcNm.Add(17,"CC_PURPOSE2_MSB");
				htCcNm.Add(18,"CC_PURPOSE3_MSB");
				htCcNm.Add(19,"CC_PURPOSE4_MSB");
				htCcNm.Add(32,"CC_BANK_SELECT_LSB");
				htCcNm.Add(33,"CC_MODURATION_DEPTH_LSB");
				htCcNm.Add(34,"CC_BREATH_TYPE_LSB");
				htCcNm.Add(36,"CC_FOOT_TYPE_LSB");
				htCcNm.Add(37,"CC_POLTAMENT_TIME_LSB");
				htCcNm.Add(38,"CC_DATA_ENTRY_LSB");
				htCcNm.Add(39,"CC_MAIN_VOLUME_LSB");
				htCcNm.Add(40,"CC_BALANCE_CTRL_LSB");
				htCcNm.Add(42,"CC_PANPOT_LSB");
				htCcNm.Add(43,"CC_EXPRESSION_LSB");
				htCcNm.Add(48,"CC_PURPOSE1_LSB");
				htCcNm.Add(49,"CC_PURPOSE2_LSB");
				htCcNm.Add(50,"CC_PURPOSE3_LSB");
				htCcNm.Add(51,"CC_PURPOSE4_LSB");
				htCcNm.Add(64,"CC_FLAG_HOLD1");
				htCcNm.Add(65,"CC_FLAG_POLTAMENT");
				htCcNm.Add(66,"CC_FLAG_SOSTENUT");
				htCcNm.Add(67,"CC_FLAG_SOFTPEDDAL");
				htCcNm.Add(69,"CC_FLAG_HOLD2");
				htCcNm.Add(80,"CC_FLAG_PURPOSE1");
				htCcNm.Add(81,"CC_FLAG_PURPOSE2");
				htCcNm.Add(82,"CC_FLAG_PURPOSE3");
				htCcNm.Add(83,"CC_FLAG_PURPOSE4");
				htCcNm.Add(91,"CC_FLAG_EXT_EFFECT");
				htCcNm.Add(92,"CC_FLAG_TREMOLLO");
				htCcNm.Add(93,"CC_FLAG_CHORUS");
				htCcNm.Add(94,"CC_FLAG_SELESTE");
				htCcNm.Add(95,"CC_FLAG_PHASER");
				htCcNm.Add(96,"CC_FLAG_DATA_INC");
				htCcNm.Add(97,"CC_FLAG_DATA_DEC");
				htCcNm.Add(98,"CC_NRPN_LSB");
				htCcNm.Add(99,"CC_NRPN_MSB");
				htCcNm.Add(100,"CC_RPN_LSB");
				htCcNm.Add(101,"CC_RPN_MSB");
			}
			// The uint is cast to int so the boxed key type matches the int keys; an uncast uint
			// would box as uint and never match.
			return(string)(htCcNm[(int)c]);
		}
		/// <summary>
		/// Maps a mode code to its name, or returns null when the code has no entry. Only 120 to
		/// 124 are listed, so 125 to 127 return null even though whatModeIs accepts them.
		/// </summary>
		public static string getModeName(uint c){
			if(htModeNm==null){
				htModeNm=new Hashtable();
				htModeNm.Add(120,"MODE_ALL_SOUNDOFF");
				htModeNm.Add(121,"MODE_RESET_ALL_CTRL");
				htModeNm.Add(122,"MODE_LOCAL_CTRL");
				htModeNm.Add(123,"MODE_ALL_NOTEOFF");
				htModeNm.Add(124,"MODE_OMNI_MODEOFF");
			}
			return(string)(htModeNm[(int)c]);
		}
		/// <summary>
		/// Maps a meta event type to its constant's name, or returns null when the type has no
		/// entry. Unlike the other name lookups, this table is keyed by uint, so c is used without
		/// a cast.
		/// </summary>
		public static string getMetaName(uint c){
			if(htMetaNm==null){
				htMetaNm=new Hashtable();
				htMetaNm.Add(0u,"META_SEQNUM");
				htMetaNm.Add(1u,"META_TEXT");
				htMetaNm.Add(2u,"META_COPYRIGHT");
				htMetaNm.Add(3u,"META_TRACKNAME");
				htMetaNm.Add(4u,"META_PROGNAME");
				htMetaNm.Add(5u,"META_LIRYCS");
				htMetaNm.Add(6u,"META_MARKER");
				htMetaNm.Add(7u,"META_CUEPOINT");
				htMetaNm.Add(8u,"META_PRG_NAME_RP019");
				htMetaNm.Add(9u,"META_DEV_NAME_RP019");
				htMetaNm.Add(0x20u,"META_CHG_PREFIX_V10");
				htMetaNm.Add(0x21u,"META_PORT_UNSMF");
				// Named constants and u-suffixed literals are mixed here, but both box as uint, so
				// every key shares one type and matches the uint lookup.
				htMetaNm.Add(META_END_OF_TRACK,"META_END_OF_TRACK");
				htMetaNm.Add(0x51u,"META_TEMPO");
				htMetaNm.Add(META_SMPTE_OFFSET,"META_SMPTE_OFFSET");
				htMetaNm.Add(META_BEATS,"META_BEATS");
				htMetaNm.Add(META_SCALES,"META_SCALES");
				htMetaNm.Add(0x7fu,"META_SEQUENCER_FIXED_META");
			}
			// Indexing with the uint c boxes it as uint, which matches the keys; casting c to int
			// here would make every lookup return null.
			return(string)(htMetaNm[c]);
		}
	}
}
