/*
 * Lists the distribution stores and platforms. Shown code compares AppStore.StoreType against
 * values such as WiiU and N3DS.
 */
namespace PixelEngine
{
    public enum EAppStore
    {
        None,
        GooglePlay,
        Amazon,
        AmazonDownloads,
        AmazonBox,
        IOS,
        Vita,
        Xbox,
        WP7,
        WP8,
        Nabi,
        Mac,
        Ouya,
        WindowsStore,
        Website,
        WiiU,
        N3DS,
        Itch,
        Steam
    }
}
