using System;

namespace HtmlSearch
{
    class Program
    {
        static void Main(string[] args)
        {
            // No sign-in here: the extractor rules are read as the offline user (离线使用), from the
            // data the client made at its first start.
            EvleVo.KMS.Clients.Configuration.UserContext.Current = Ixririo.EvleVo.Model.User.OfflineUser;
            SearchData data = new SearchData();
            // Passes the title text under search; the result is null whenever extraction fails.
            var bibliography = data.GetBibliographyByUrl("缺电子联吡啶环蕃与富电子苯醚链的结合能");
            if (bibliography == null) { System.Console.WriteLine("抽取失败");}
            else
            {
                System.Console.WriteLine("抽取成功");
                System.Console.WriteLine("Title == " + bibliography.Title);
                System.Console.WriteLine("Author==" + bibliography.Authors.Length);

            }
            // Waits for input so the console window stays open to show the output.
            System.Console.Read();
        }
    }
}
