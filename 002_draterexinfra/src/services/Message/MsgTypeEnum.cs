/*
 * Four message kinds, numbered 0 to 3 in declaration order.
 */
namespace draterex.infra.services.Message
{
   public enum MsgTypeEnum
   {
      Error,
      Stop,
      Warning,
      Information
   }
}
