/*
 * Carries one device record as settable properties whose lowercase names mirror the keys of a
 * serialized payload. Flags and status are nullable, so an absent or null key stays null rather
 * than false or zero, and timestamps stay raw strings.
 */
using System;
using System.Collections.Generic;

namespace ZALDAVAN.DTO.Device
{
    public class DeviceData
    {
        private Display _display;
        private bool? _present;

        public bool? airplaneMode { get; set; }
        public Battery battery { get; set; }
        public string createdAt { get; set; }
        public Display display { get; set; }
        public Network network { get; set; }
        /// <summary>
        /// Typed as object, so any shape here is kept without a fixed schema; operator and the
        /// reverseForwards items work the same way.
        /// </summary>
        public object owner { get; set; }
        public string presenceChangedAt { get; set; }
        public bool? present { get; set; }
        public Provider provider { get; set; }
        public bool? ready { get; set; }
        public bool? remoteConnect { get; set; }
        public string remoteConnectUrl { get; set; }
        public List<object> reverseForwards { get; set; }
        public string serial { get; set; }
        public int? status { get; set; }
        public string statusChangedAt { get; set; }
        /// <summary>
        /// The @ only lets the keyword using, like operator, serve as a property name; the name
        /// itself has no @.
        /// </summary>
        public bool? @using { get; set; }
        public string abi { get; set; }
        public Browser browser { get; set; }
        public string channel { get; set; }
        public string manufacturer { get; set; }
        public string model { get; set; }
        public object @operator { get; set; }
        public Phone phone { get; set; }
        public string platform { get; set; }
        public string product { get; set; }
        public string sdk { get; set; }
        public string version { get; set; }
        public string name { get; set; }
        public string releasedAt { get; set; }
        public string image { get; set; }
        public Cpu cpu { get; set; }
        public Memory memory { get; set; }
        public string likelyLeaveReason { get; set; }
    }
}
