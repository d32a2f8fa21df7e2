/*
    Represent an object which store a package
*/

public class PackageData {
    public int serviceId;
    public byte[] data;

    public PackageData(int serviceId, byte[] data) {
        this.data = data;
        this.serviceId = serviceId;
    }
}
