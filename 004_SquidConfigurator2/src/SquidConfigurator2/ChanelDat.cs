namespace SquidConfigurator2
{
    /// <summary>
    /// Канал (тег) GSM-маршрутизатора; ChanelBase пишет и читает его поля в упакованном файле.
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
