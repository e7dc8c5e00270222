// Stand-in for Unity IAP's UnityEngine.Purchasing.Extension.IPurchasingModule (the store module handed to the builder).
namespace UnityEngine.Purchasing.Extension {
    public interface IPurchasingModule { }
}
