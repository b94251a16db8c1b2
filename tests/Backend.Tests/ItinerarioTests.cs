/*
 * Imports, changes, finds and deletes itinerary 4001 through Itinerario.IncluiDados, checking the
 * boarding and arrival points after each step.
 */
using System.Data;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class ItinerarioTests
  {
    // A line in the layout that Itinerario.IncluiDados reads.
    static string Linha(int Codigo, int Embarque, int Chegada)
    {
      // Three 10-digit fields: code, boarding point and arrival point; 4001 becomes 0000004001.
      return Codigo.ToString("D10") + Embarque.ToString("D10") + Chegada.ToString("D10");
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      Itinerario Itiner = new Itinerario();
      Assert.True(Itiner.IncluiDados(Teste.Linha("I", Linha(4001, 41, 42)), Teste.Banco), Itiner.Erro.Count > 0 ? Itiner.Erro[0].ToString() : "");

      Itinerario Lido = new Itinerario { CodItiner = 4001 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((41, 42), (Lido.PtoEmbarque, Lido.PtoChegada));

      Assert.True(Itiner.IncluiDados(Teste.Linha("A", Linha(4001, 43, 44)), Teste.Banco));
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((43, 44), (Lido.PtoEmbarque, Lido.PtoChegada));

      // Pesquisa takes the code as text and returns matches in Tables[0]; the single row must show
      // the changed boarding point 43.
      DataTable Achados = new Itinerario().Pesquisa("4001", Teste.Banco).Tables[0];
      Assert.Equal(43, Assert.Single(Achados.Select())["PtoEmbarque"]);

      Assert.True(Itiner.IncluiDados(Teste.Linha("D", Linha(4001, 0, 0)), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_itinerario WHERE CodItiner=4001").Rows);
    }
  }
}
