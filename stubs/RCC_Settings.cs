// Stand-in for the car controller package's settings (RCC_Settings): a plain holder of the
// controller type, which nothing here drives.
public class RCC_Settings
{
	public enum ControllerType { Keyboard, Mobile }

	public static RCC_Settings Instance = new RCC_Settings();

	public ControllerType controllerType;
}
