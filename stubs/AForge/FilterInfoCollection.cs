// Stand-in for the AForge camera library (AForge.Video.DirectShow): lists one camera.
using System;
using System.Collections.Generic;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public FilterInfo(string monikerString)
        {
            MonikerString = monikerString;
        }

        public string MonikerString { get; }
    }

    public class FilterInfoCollection
    {
        private readonly List<FilterInfo> devices = new List<FilterInfo>();

        public FilterInfoCollection(Guid category)
        {
            // Yields one fixed entry, for video input only, whatever hardware is attached; AForge
            // enumerates the real DirectShow devices.
            if (category == FilterCategory.VideoInputDevice)
                devices.Add(new FilterInfo("stand-in camera"));
        }

        public FilterInfo this[int index] => devices[index];
    }
}
