/*
 * Holds a device's status, serial and model name as plain strings, each kept in its own private
 * field, with all three null until set.
 */
namespace ZALDAVAN.Model {


   public  class Phone {
        private string status;
        private string serial;
        private string modeName;

        /// <summary>
        /// Accepts any string, including null or empty, since the setter stores the value without
        /// checking it.
        /// </summary>
        public string Status {
            get {
                return this.status;
            }
            set {
                this.status = value;
            }
        }

        public string Serial {
            get {
                return this.serial;
            }
            set {
                this.serial = value;
            }
        }

        //
        // 摘要:
        //     获取或设置 此设备的具体型号。
        public string ModeName {
            get {
                return this.modeName;
            }
            set {
                this.modeName = value;
            }
        }
    }
}
