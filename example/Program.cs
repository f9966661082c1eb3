// One accounting day, as the web pages run it: the accounting routine, the closing, then the
// files of that day (the 3044 JSON, and the 3040 XML on a month's last day) in the folders the
// regulatory file settings name.
using System.Globalization;
using System.Xml.Serialization;
using IXTEREN.Contabil.BLL;
using IXTEREN.Contabil.DML;
using IXTEREN.Util.Tipos;
using static IXTEREN.Contabil.DML.TiposRegulatorios;

var data = DateTime.ParseExact(args.Length > 0 ? args[0] : "2026-03-31", "yyyy-MM-dd", CultureInfo.InvariantCulture);
var arquivos = new BoArquivosRegulatorios();

new BoRoteiroContabil().ExecutarRoteiroContabil(data);
new BoFechamento().EfetuarFechamento(data);
Console.WriteLine($"Roteiro contábil e fechamento de {data:yyyy-MM-dd} concluídos.");

var pasta3044 = Directory.CreateDirectory(arquivos.ConsultarDetalhesArquivo(TipoArquivo.Remessa3044).DiretorioGeracao).FullName;
var arquivo3044 = Path.Combine(pasta3044, $"3044_{data:yyyyMMdd}.json");
if (new BoRemessa3044Contabil().GerarArquivo(data, arquivo3044))
    Console.WriteLine($"3044: {arquivo3044}");

if (data.IsLastDayOfTheMonth())
{
    var pasta3040 = Directory.CreateDirectory(arquivos.ConsultarDetalhesArquivo(TipoArquivo.Remessa3040).DiretorioGeracao).FullName;
    var arquivo3040 = Path.Combine(pasta3040, $"3040_{data:yyyyMM}.xml");
    using (var escritor = new StreamWriter(arquivo3040))
        new XmlSerializer(typeof(Remessa3040.Doc3040)).Serialize(escritor, new BoRegulatorios().Consultar3040(data).Documento3040);
    Console.WriteLine($"3040: {arquivo3040}");
}
