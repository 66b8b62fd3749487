using System.Collections;

namespace MIDFileConverter.Data.Vsq{
    /// <summary>
    /// Collects one kind of event for a VSQ curve and writes each as a "tick=value" line, where the
    /// tick is shifted by headdelta.
    /// </summary>
    public class VsqDynamicValues : AbstractVsqData{

        string name;
        uint type;
        bool bUint;
        ArrayList al;
        ScoreDataList sd;
        uint headdelta;

        public VsqDynamicValues(ScoreDataList sd, uint headdlt){
            al = new ArrayList();
            this.sd = sd;
            this.headdelta = headdlt;
        }

        /// <summary>
        /// ボルテックス用のデータ（ユーザー指定の拡張コントロールチェンジ（２値）は渡さない事）
        /// </summary>
        public void setNameAndType(string s, uint type){
            this.name = s;
            this.type = type;
            bUint = true;
        }

        /// <summary>
        /// Matches on the whole status byte instead of a controller number; used for events whose
        /// 14-bit value is centred at 8192.
        /// </summary>
        public void setNameAndType(string s, MIDIStatus midst){
            this.name = s;
            this.type = midst.statusByte;
            bUint = false;
        }

        public void addValue(DataSegment ds){
            MIDIStatus mst = ds.status;
            // bUint chooses the match rule: the CC controller number when true, the status byte
            // when false.
            if((bUint && mst == MIDIStatus.CONTROL_CHANGE && mst.substatus == type)
                || (!bUint && mst.statusByte == type)){
                al.Add(ds);
            }
        }

        public bool hasValues(){
            return (al.Count > 0);
        }

        public override string getName(){
            return name;
        }

        protected override void addParams(){
            if(!bUint){
                for(int i=0; i<al.Count; i++){
                    DataSegment ds = (DataSegment)al[i];
                    // The 14-bit value (first data byte low, second high) less its 8192 centre.
                    // Example: bytes 0, 80 give 10240, written as 2048; 0, 0 give -8192.
                    int z = (int)(ds.getValue(0) + ds.getValue(1) * 128) - 8192;
                    this.addString("" + (headdelta + sd.calcForVsq(ds.ticks)), z);
                }

            }else{
                for(int i=0; i<al.Count; i++){
                    DataSegment ds = (DataSegment)al[i];
                    this.addString("" + (headdelta + sd.calcForVsq(ds.ticks)), ds.getValue(0));
                }
            }
        }
    }
}
