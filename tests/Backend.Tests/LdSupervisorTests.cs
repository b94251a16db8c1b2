/*
 * Checks LdSupervisor's import of a supervisor record through insert, update and delete, reloading
 * the row by its supervisor code after each step. The update line changes all four non-key fields
 * at once, and the second comparison checks each of them.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdSupervisorTests
  {
    // A line in the layout that LdSupervisor.IncluiDados reads: supervisor, manager, name, e-mail, user.
    static string Linha(int CodGerente, string Nome, string Email, string UserAd)
    {
      // Two ten-digit codes come first, so manager 61 is written as "0000000061". Three text
      // fields padded to 60 follow, giving a 200-character record.
      return "0000060001" + CodGerente.ToString("D10") + Nome.PadRight(60) + Email.PadRight(60) + UserAd.PadRight(60);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      LdSupervisor Supervisor = new LdSupervisor();
      Assert.True(Supervisor.IncluiDados(Teste.Linha("I", Linha(61, "Ana Souza", "ana@ld.com", "asouza")), Teste.Banco), Supervisor.Erro.Count > 0 ? Supervisor.Erro[0].ToString() : "");

      LdSupervisor Lido = new LdSupervisor { CodSupervisor = 60001 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((60001, 61, "Ana Souza", "ana@ld.com", "asouza"), (Lido.CodSupervisor, Lido.CodGerente, Lido.NomeSupervisor, Lido.EmailSupervisor, Lido.UserAd));

      Assert.True(Supervisor.IncluiDados(Teste.Linha("A", Linha(62, "Ana Lima", "lima@ld.com", "alima")), Teste.Banco), Supervisor.Erro.Count > 0 ? Supervisor.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((62, "Ana Lima", "lima@ld.com", "alima"), (Lido.CodGerente, Lido.NomeSupervisor, Lido.EmailSupervisor, Lido.UserAd));

      Assert.Single(new LdSupervisor().Pesquisa(60001, Teste.Banco).Tables[0].Rows);

      // The delete line has blank text and a zero manager code that differ from the stored row,
      // yet the row keyed 60001 is removed.
      Assert.True(Supervisor.IncluiDados(Teste.Linha("D", Linha(0, "", "", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_supervisor WHERE CodSupervisor=60001").Rows);
    }
  }
}
