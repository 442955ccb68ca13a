// Stand-in for the car controller package's settings (RCC_Settings): a plain holder of the
// controller type, which nothing here drives; it says on the console when the type is set.
using System;

public class RCC_Settings
{
	public enum ControllerType { Keyboard, Mobile }

	public static RCC_Settings Instance = new RCC_Settings();

	ControllerType type;

	public ControllerType controllerType
	{
		get { return type; }
		set { type = value; Console.WriteLine("RCC_Settings: controller type " + value); }
	}
}
