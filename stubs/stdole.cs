// Stand-in for OLE automation (stdole): the picture interface the code names.
namespace stdole
{
    public interface IPictureDisp
    {
    }
}
