/*
 * Declares a delegate type that takes no arguments and returns nothing.
 */
namespace QuasaVex
{
   public delegate void DataReceivedTimeout();
}
