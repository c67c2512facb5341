/*
 * Declares the StartInfo message, identified only by its constant id.
 */
namespace RtmMessages
{
    public struct StartInfo : Message
    {
        public const byte MESSAGEID = 6;

        public byte MessageId
        {
            get
            {
                return MESSAGEID;

            }
        }
    }
}
