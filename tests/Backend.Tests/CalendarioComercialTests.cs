using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class CalendarioComercialTests
  {
    // A line in the layout that CalendarioComercial.IncluiDados reads (position 2 is skipped).
    static string Linha(int EpCodigo, string CodEstabel, string Data, int TipoDia)
    {
      // Example: Linha(31, "3CA", "15/03/26", 1) gives "31 3CA15/03/26001". That is the two-digit
      // code, a space, the code padded to three, the eight-character dd/MM/yy date and the
      // three-digit type.
      return EpCodigo.ToString("D2") + " " + CodEstabel.PadRight(3) + Data + TipoDia.ToString("D3");
    }

    static CalendarioComercial Dia()
    {
      return new CalendarioComercial { EpCodigo = 31, CodEstabel = "3CA", Data = new DateTime(2026, 3, 15) };
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      CalendarioComercial Calendario = new CalendarioComercial();
      Assert.True(Calendario.IncluiDados(Teste.Linha("I", Linha(31, "3CA", "15/03/26", 1)), Teste.Banco), Calendario.Erro.Count > 0 ? Calendario.Erro[0].ToString() : "");

      CalendarioComercial Lido = Dia();
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((31, "3CA", new DateTime(2026, 3, 15), 1), (Lido.EpCodigo, Lido.CodEstabel, Lido.Data, Lido.TipoDia));

      // The same day with another type updates it.
      Assert.True(Calendario.IncluiDados(Teste.Linha("A", Linha(31, "3CA", "15/03/26", 2)), Teste.Banco), Calendario.Erro.Count > 0 ? Calendario.Erro[0].ToString() : "");
      Lido = Dia();
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(2, Lido.TipoDia);
      // A single row for the key shows that the A line replaced the type instead of adding a
      // second day.
      Assert.Single(Lido.Pesquisa(31, "3CA", new DateTime(2026, 3, 15), Teste.Banco).Tables[0].Rows);

      // A day already kept is refused, whatever its type.
      CalendarioComercial Novo = Dia();
      Novo.TipoDia = 3;
      Assert.False(Novo.Incluir(Teste.Banco));
      Assert.Contains("Dia ja cadastrado", Novo.Erro[0].ToString());

      Assert.True(Calendario.IncluiDados(Teste.Linha("D", Linha(31, "3CA", "15/03/26", 0)), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_calen_coml WHERE EpCodigo=31 AND CodEstabel='3CA'").Rows);
    }
  }
}
