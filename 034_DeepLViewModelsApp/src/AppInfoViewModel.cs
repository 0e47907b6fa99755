/*
 * Passes the IAppInfo version on; each read of Version asks IAppInfo again.
 */
using DeepL.Models.App;

namespace DeepL.ViewModels.App;

internal sealed class AppInfoViewModel : IAppInfoViewModel
{
    private readonly IAppInfo appInfo;

    public AppInfoViewModel(IAppInfo appInfo) => this.appInfo = appInfo;

    public Version Version => appInfo.Version;
}
