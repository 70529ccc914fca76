using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Models.Nova;
using GarbeRa.Services.Utils;
using GarbeRa.UI.TalraRen;
using NovaServer;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// Nova chat through NovaService against the Nova stand-in server, begun behind the
    /// licence check: the services are registered and the HTTP client set up as the start does.
    /// </summary>
    public class NovaServiceTests
    {
        /// <summary>
        /// Runs once, before the first test in the class; a static constructor cannot await, so the
        /// proxy check is blocked on here.
        /// </summary>
        static NovaServiceTests()
        {
            TestServices.EnsureRegistered();
            APIUtils.CheckUseProxy().GetAwaiter().GetResult();
        }

        private static string FreeUrl()
        {
            // Port 0 lets the operating system choose an unused port, which is read back after
            // Start.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return $"http://127.0.0.1:{port}/v2";
        }

        /// <summary>
        /// Sets both statics before constructing, since they are shared by every service made
        /// afterwards.
        /// </summary>
        private static NovaService NewProjectNova(string novaUrl)
        {
            AppSettingUtils.LastProjectPath = Path.Combine(TestFolders.New(), "Audit.mivenor");
            APIUrl.NOVA_AI_URL = novaUrl;
            return new NovaService();
        }

        [Fact]
        public async Task ChatRoom_NewMessageFeedbackRename_ListsRoomAndHistory()
        {
            using var server = new NovaStandInServer(FreeUrl());
            server.Start();
            var nova = NewProjectNova(server.Url);
            // The returned room id is passed to every later room call in this test.
            string roomId = await nova.RefeshUID();

            // The reply's Uuid ties the feedback and the history entry to this answer.
            var reply = (await nova.GetResponseFromNovaAsync(roomId, "How many rows?", null, null, "nova-standin", null)).Text;
            await nova.SendFeedBackAsync(roomId, new MessageReactionPayload { Reaction = ReactionType.Like, Index = 1 }, reply.Uuid);
            await nova.RenameRoomAsync(roomId, "Row count");

            Assert.Contains("How many rows?", reply.Choices[0].Message.Content);
            Assert.Equal("Row count", (await nova.GetRoomsByUidAsync()).Single(r => r.ChatRoomId == roomId).Name);
            // Page 1 with size 10 holds both messages, in the order user then assistant.
            var history = (await nova.GetChatHistoryAsync(roomId, 1, 10)).Items;
            Assert.Equal(new[] { "user", "assistant" }, history.Select(h => h.Role));
            Assert.Equal(reply.Uuid, history[1].MessageUuid);
            Assert.Equal("like", history[1].Reaction.Single().Reaction);
            // With page size 1, the two messages fill two pages, so page 2 holds only the
            // assistant reply and TotalPages is 2.
            var secondPage = await nova.GetChatHistoryAsync(roomId, 2, 1);
            Assert.Equal("assistant", Assert.Single(secondPage.Items).Role);
            Assert.Equal(2, secondPage.TotalPages);
            Assert.Contains("nova-standin", (await nova.GetListModelsAsync()).Data.Models.Select(m => m.Id));
            // Deletion reports true, and the room then drops out of the room list.
            Assert.True(await nova.DeleteRoomAsync(roomId));
            Assert.DoesNotContain(await nova.GetRoomsByUidAsync(), r => r.ChatRoomId == roomId);
        }

        [Fact]
        public async Task Feedback_IsSentWithTheWireNamesThePageUses()
        {
            using var server = new NovaStandInServer(FreeUrl());
            server.Start();
            var nova = NewProjectNova(server.Url);
            string roomId = await nova.RefeshUID();
            var reply = (await nova.GetResponseFromNovaAsync(roomId, "How many rows?", null, null, "nova-standin", null)).Text;

            var liked = await nova.SendFeedBackAsync(roomId, new MessageReactionPayload { Reaction = ReactionType.Like, Index = 1 }, reply.Uuid);
            var commented = await nova.SendFeedBackAsync(roomId, new MessageReactionPayload { Reaction = ReactionType.Comment, Comment = "ok" }, reply.Uuid);

            // The response echoes the reaction's wire name: ReactionType.Like goes out as "like"
            // and Comment as "comment".
            Assert.Equal("like", liked.Data["reaction"].GetString());
            Assert.Equal("comment", commented.Data["reaction"].GetString());
        }

        [Fact]
        public async Task FailedNovaCall_GivesItsMessage()
        {
            using var server = new NovaStandInServer(FreeUrl());
            server.Start();
            var nova = NewProjectNova(server.Url);
            string roomId = await nova.RefeshUID();
            await nova.GetResponseFromNovaAsync(roomId, "Hello", null, null, "nova-standin", null);

            // Retrying an unknown message id makes the server refuse, and the server's text
            // arrives as the ServiceException's ErrorCode.
            var refused = await Assert.ThrowsAsync<ServiceException>(() => nova.RetryResponseFromNovaAsync(roomId, "no-such-message", "Hello", null, "nova-standin"));
            Assert.Equal("Message not found: no-such-message", refused.ErrorCode);

            // A new free port has nothing listening, so the next calls cannot connect.
            APIUrl.NOVA_AI_URL = FreeUrl();
            // A chat call that fails this way throws a plain Exception whose message starts "Nova
            // Error: ", while listing models gives null instead of throwing.
            var unanswered = await Assert.ThrowsAsync<Exception>(() => nova.GetResponseFromNovaAsync(roomId, "Hello", null, null, "nova-standin", null));
            Assert.StartsWith("Nova Error: ", unanswered.Message);
            Assert.Null(await nova.GetListModelsAsync());
        }

        /// <summary>A Nova call sent while a request with an API key is underway carries no key of its own.</summary>
        [Fact]
        public async Task NovaCallDuringAKeyedRequest_CarriesNoKey()
        {
            string url = FreeUrl();
            using var listener = new HttpListener();
            listener.Prefixes.Add(url + "/");
            listener.Start();
            // The keyed request is accepted first, so it is still open when the Nova call is made
            // and both are in flight at once.
            var keyed = APIUtils.Get<string>(url + "/user/get_group_name", null, "group-key");
            var keyedRequest = await listener.GetContextAsync();
            var models = NewProjectNova(url).GetListModelsAsync();
            var novaRequest = await listener.GetContextAsync();
            // Each request is answered with "{}" and closed, which lets both client tasks complete
            // before they are awaited.
            foreach (var answer in new[] { novaRequest, keyedRequest })
            {
                answer.Response.OutputStream.Write(new byte[] { (byte)'{', (byte)'}' }, 0, 2);
                answer.Response.Close();
            }
            await Task.WhenAll(keyed, models);
            Assert.Equal("group-key", keyedRequest.Request.Headers["X-API-KEY"]);
            Assert.Null(novaRequest.Request.Headers["X-API-KEY"]);
        }

        /// <summary>
        /// A table ticked in the Nova page is posted as get_table_info with its path as the page's
        /// tree lists it (under 04_table, with the platform's separator); the panel answers its info.
        /// </summary>
        [Fact]
        public async Task TableTickedInNovaPage_IsAnsweredWithItsInfo()
        {
            var project = await TestProject.Create();
            await project.ImportCsv("sales.hdf5", "Id,Amount\r\n1,12.5\r\n",
                new FieldInfor { FieldName = "Id", FieldType = "C" }, new FieldInfor { FieldName = "Amount", FieldType = "C" });
            SendTablesFromAppResponseAgent answer = null;

            FormChecksTests.OnFormsThread(() =>
            {
                // The panel is built with null arguments; only its message handler is exercised.
                var panel = new MIVENORNovaTemplate(null, null);
                var input = new WebViewInput { Type = "get_table_info", TablesMivenor = new List<string> { project.TablePath("sales.hdf5") } };
                // ProcessWebMessageAsync is non-public, so it is found and invoked by reflection
                // and its result cast to the task it returns.
                var task = (Task<IWebViewResponse>)typeof(MIVENORNovaTemplate).GetMethod("ProcessWebMessageAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { input });
                // Pumps the forms thread until the handler finishes, so reading task.Result below
                // does not block.
                FormChecksTests.Until(() => task.IsCompleted);
                // Removes the panel from the event bus once the answer is in.
                EventBusService.Instance.Unregister(panel);
                answer = (SendTablesFromAppResponseAgent)task.Result;
            });

            // The table is reported by name without its .hdf5 extension.
            Assert.Equal("sales", Assert.Single(answer.Tables).Name);
        }
    }
}
