/*
 * Logging callback taking any object; point machines pass it to faults.
 */
namespace IxmeLia
{
	public delegate void LogHandler(object o);
}
