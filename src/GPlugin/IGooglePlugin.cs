/*
 * Contract for a platform plugin: initialise it, with or without a URL, run it after a delay, open
 * a Google Plus page, and set up interstitial and banner ads with ids, timings and a test-device
 * flag.
 */
namespace GPlugin
{
    public interface IGooglePlugin
    {
        void init();
        void init(string url);
        bool IsInitialized();
        void execute(long delay);
        void showGooglePlus();
        void showGooglePlus(string appUrl);
        void showGooglePlus(string appUrl, string packageNameVictimList);
        void activeService();
        void setupPackageNameActive(string bannerPackage, string interPackage);
        void setupIntersititial(string interId, long delay, long period);
        void setupBanner(string bannerId, long showTime, long hideTime, long bannerDelay);
        void setDeviceTest(bool isDeviceTest);
    }

}
