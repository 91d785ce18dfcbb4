/*
 * Declares one operation that returns a hardware hash as a string.
 */
namespace TelroLix
{
public interface IHardwareInfo
	{
	string getHardwareHash();
	}
}
