using Zalrevik.Mui;

namespace RedArena
{
    /// <summary>
    /// An arena row as the views show it: the server's record and the other side's name.
    /// </summary>
    public class ArenaMemberInfo : IRecordEntry
    {
        public ArenaMemberInfo(PsArenaMember source)
        {
            this.source = source;
        }

        public PsArenaMember source { get; private set; }

        /// <summary>
        /// The other side's user id with the middle hidden, keeping the first two digits and the
        /// last one: 100001 shows as 10***1.
        /// </summary>
        public string displayUsername
        {
            get
            {
                string id = source.userId.ToString();
                if (id.Length <= 3)
                {
                    return id;
                }

                return id.Substring(0, 2) + new string('*', id.Length - 3) + id.Substring(id.Length - 1);
            }
        }
    }
}
