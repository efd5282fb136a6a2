/*
 * Delegates for fetching a base trace record and for receiving one.
 */
using IxmeLia.Controls;

namespace IxmeLia
{
	public delegate Record BasetraceQuery();
	public delegate void BasetraceHandler(Record r);
}
