/// <summary>
/// SE values index SoundManager.seList, so both orders must match.
/// </summary>
public class SoundData{
	//SoundManager.seListの並び
	public enum SE{ GATYA_DROP };
}
