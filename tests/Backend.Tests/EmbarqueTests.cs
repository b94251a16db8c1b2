/*
 * Imports one Embarque with a fixed number and replaces its carrier, plate, establishment, status
 * and driver with an A line. It then deletes the record with a D line whose other fields are blank
 * or zero.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class EmbarqueTests
  {
    // A line in the layout that Embarque.IncluiDados reads.
    static string Linha(string NomeTransp, string Placa, string CodEstabel, int Situacao, string Motorista)
    {
      // The number "30000001" takes eight characters. The carrier is padded to 12, the plate to 10
      // and the establishment to 3, then come a two-digit status and the driver padded to 25.
      // Situacao 1 becomes "01".
      return "30000001" + NomeTransp.PadRight(12) + Placa.PadRight(10) + CodEstabel.PadRight(3)
        + Situacao.ToString("D2") + Motorista.PadRight(25);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      Embarque Embarque = new Embarque();
      Assert.True(Embarque.IncluiDados(Teste.Linha("I", Linha("Transp Sul", "ABC1D23", "3EB", 1, "Joao Silva")), Teste.Banco), Embarque.Erro.Count > 0 ? Embarque.Erro[0].ToString() : "");

      Embarque Lido = new Embarque { NrEmbarque = 30000001 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((30000001, "Transp Sul", "ABC1D23", "3EB", 1, "Joao Silva"), (Lido.NrEmbarque, Lido.NomeTransp, Lido.Placa, Lido.CodEstabel, Lido.Situacao, Lido.Motorista));

      Assert.True(Embarque.IncluiDados(Teste.Linha("A", Linha("Transp Norte", "XYZ9K87", "3EC", 2, "Maria Souza")), Teste.Banco), Embarque.Erro.Count > 0 ? Embarque.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("Transp Norte", "XYZ9K87", "3EC", 2, "Maria Souza"), (Lido.NomeTransp, Lido.Placa, Lido.CodEstabel, Lido.Situacao, Lido.Motorista));
      // Pesquisa takes the number as text while Localizar used the integer field, and both must
      // reach the same single row.
      Assert.Single(Lido.Pesquisa("30000001", Teste.Banco).Tables[0].Rows);

      // Only the fixed number is left meaningful on the D line; blank fields still delete the row.
      Assert.True(Embarque.IncluiDados(Teste.Linha("D", Linha("", "", "", 0, "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_embarque WHERE NrEmbarque=30000001").Rows);
    }
  }
}
