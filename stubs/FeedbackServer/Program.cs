// Stand-in for the app's feedback web service (https://valtevia.com/api/feedback), which can't be
// reached from here. Listens on 127.0.0.1 (port from the first argument, 5080 when none), takes
// the form that SendFeedback posts (secret, message, appname, ip), appends each accepted feedback
// to a file (second argument, feedback.jsonl when none) and prints it, and answers
// {"result": true}; it answers {"result": false} when the secret is not the app's or the message
// is empty.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

namespace FeedbackServer
{
    public static class Program
    {
        const string Secret = "android app";

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            string file = Path.GetFullPath(args.Length > 1 ? args[1] : "feedback.jsonl");
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"listening on http://127.0.0.1:{port}/api/feedback, storing in {file}");
            while (true)
            {
                var context = listener.GetContext();
                using (var response = context.Response)
                {
                    var request = context.Request;
                    if (request.HttpMethod != "POST" || request.Url.AbsolutePath != "/api/feedback")
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    var form = HttpUtility.ParseQueryString(body);
                    bool accepted = form["secret"] == Secret && !string.IsNullOrWhiteSpace(form["message"]);
                    if (accepted)
                    {
                        string feedback = JsonSerializer.Serialize(new
                        {
                            time = DateTime.UtcNow,
                            appname = form["appname"],
                            ip = form["ip"],
                            message = form["message"],
                        });
                        File.AppendAllText(file, feedback + "\n");
                        Console.WriteLine(feedback);
                    }
                    response.ContentType = "application/json";
                    response.OutputStream.Write(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { result = accepted })));
                }
            }
        }
    }
}
