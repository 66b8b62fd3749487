/*
 * Holds one event entry for the VSQ output and writes its key/value pairs through addParams
 * according to type. Singer events write their type and the handle's name, note events write
 * length, note number, dynamics, the bend, portamento and gain values, and the lyric handle's
 * name. A lyric handle is created on first use by setPhoenic or addParams, and it takes the item's
 * id and type when it is attached, so set both before that.
 */
using System;


namespace MIDFileConverter.Data.Vsq{
    public class VsqEventItem : AbstractVsqData{
        public int id;
        public VsqLirycHandle cn;
        public int length;
        public int note;
        public int dynamics;
        public int pMBendDepth;
        public int pMBendLength;
        public int pMbPortamentoUse;
        public int dEMdecGainRate;
        public int dEMaccent;
        public EVENT_TYPE type = EVENT_TYPE.TYPE_UNDEFINED;

        /// <summary>
        /// Defaults that are written for note events unless the caller overwrites the public fields
        /// before output.
        /// </summary>
        public VsqEventItem(){
            this.dynamics           = 64;
            this.pMBendDepth        = 11;
            this.pMBendLength       = 8;
            this.pMbPortamentoUse   = 0;
            this.dEMdecGainRate     = 50;
            this.dEMaccent          = 50;
        }

        public void setPhoenic(string kana, string alpha){
            if(this.cn == null){
                this.childNode = new VsqLirycHandle();
            }
            this.cn.setPhoenic(kana, alpha);
        }

        /// <summary>
        /// The setter copies id and type into the handle only at assignment, so later changes to
        /// this item's id or type do not reach an attached handle.
        /// </summary>
        public VsqLirycHandle childNode{
            get{ return this.cn; }
            set{
                this.cn = value;
                value.id = this.id;
                value.type = this.type;
            }
        }

        /// <summary>
        /// The id is zero-padded to four digits, so id 3 gives "ID#0003".
        /// </summary>
        public override string getName(){
            return "ID#" + id.ToString("d4");
        }

        protected override void addParams(){
            if(this.cn == null){
                this.childNode = new VsqLirycHandle();
            }

            // Types other than singer and note leave the entry without parameters.
            switch(type){
                case EVENT_TYPE.TYPE_SINGER:
                    addString("Type", "Singer");
                    addString("IconHandle", cn.getName());
                    break;
                case EVENT_TYPE.TYPE_ANOTE:
                    addString("Type", "Anote");
                    addString("Length", length);
                    addString("Note#", note);
                    addString("Dynamics", dynamics);
                    addString("PMBendDepth", pMBendDepth);
                    addString("PMBendLength", pMBendLength);
                    addString("PMbPortamentoUse", pMbPortamentoUse);
                    addString("DEMdecGainRate", dEMdecGainRate);
                    addString("DEMaccent", dEMaccent);
                    addString("LyricHandle", cn.getName());
                    break;
            }
        }
    }
}
