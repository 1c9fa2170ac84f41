/*
 * Entity for a server, holding its name, address and token, and an Enabled flag stored as text
 * such as "false".
 */
namespace ZALDAVAN.Entity
{
    public class Server
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Token { get; set; }
        public string Enabled { get; set; }
    }
}
