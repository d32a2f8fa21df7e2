// a gadget slot: where its item id and its image id are kept in PlayerAvatar.arrAvatar
public struct GadgetStruct
{
	public int access_Id;
	public int access_Image;

	public GadgetStruct(int access_Id, int access_Image)
	{
		this.access_Id = access_Id;
		this.access_Image = access_Image;
	}
}
