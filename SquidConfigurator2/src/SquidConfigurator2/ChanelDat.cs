namespace SquidConfigurator2
{
    /// <summary>
    /// A GSM router channel (tag); ChanelBase writes and reads its fields in the packed file.
    /// </summary>
    public struct ChanelDat
    {
        public byte mDataType;
        public ushort mDecDivider;
        public byte mDeviceID;
        public byte mFunctionId;
        public int mID;
        public double mMax;
        public double mMin;
        public byte mNotify;
        public ushort mRegisterId;
        public byte mSignalType;
        public string mTitle;
        public double mHyst;
    }
}
