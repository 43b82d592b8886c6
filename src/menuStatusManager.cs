/// <summary>
/// Two public counters for opened popups and menus, and no methods.
/// </summary>
public class menuStatusManager : UniqueObject<menuStatusManager>{
	public int popupOpenCount;
	public int menuOpenCount;
}
