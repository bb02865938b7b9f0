namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
}
