// Stand-in for the BASS add-ons that src/ names (WMA, FX) and for BASSWASAPI: there is no WMA add-on, and
// src/ only imports the FX and WASAPI namespaces, so each holds one empty type.
namespace Un4seen.Bass.AddOn.Wma
{
    public static class BassWma
    {
        public static int BASS_WMA_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            return 0;
        }
    }
}

namespace Un4seen.Bass.AddOn.Fx
{
    public static class BassFx
    {
    }
}

namespace Un4seen.BassWasapi
{
    public static class BassWasapi
    {
    }
}
