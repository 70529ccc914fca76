/*
 * Contract for license login: a first login with user and password, and a later one with only the
 * app version. It also covers Nova permission, version lists, read messages, login info and user
 * ranking.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IAuthencationService : IBaseService
    {
        Task<LoginResModel> CheckAuthencationFirstTimeLogin(string user, string password, string versionApp);
        Task<LoginResModel> CheckAuthencationSecondTimeLogin(string versionApp);

        Task<bool> IsNovaAllowed();
        Task<List<VersionListModel>> GetListVersion();
        Task<List<UserInfoReadMessageListModel>> GetListUserInfoReadMessage();

        bool IsLogged();
        Task<LoginPostModel> GetLoginInfo(string versionApp);

        Task<RankingModel> GetRankingUser();
    }
}
