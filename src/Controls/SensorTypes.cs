/*
 * Sensor kinds; Unknown is the enum's default zero value.
 */
namespace IxmeLia.Controls
{
	public enum SensorTypes
    {
		Unknown,
		Current,
		Voltage,
		Pressure,
		Displacement,
		Power
	}
}
