/*
 * Keeps one row of the ldp_gr_cli table in memory as the properties CodGrCli, Descricao and
 * Portador, and writes it back through a DbAcesso instance owned by the object. Localizar reads
 * the row for the current CodGrCli into DsGrCli and copies its columns into the properties;
 * Modificar depends on that DataSet, so Localizar must run first. IncluiDados parses a fixed-width
 * text record and chooses delete, insert or update. Each public method returns false on failure
 * and leaves its messages in the shared Erros list, which callers read as Erro.
 */
using System;
using System.Data;
using System.Collections;
using dba;
using Util;

namespace Tabelas
{
    public class GrCli
    {
        #region Implementacao de Metodos 

        /// <summary>
        /// Inserts the current property values as a new row after Validar("add") has checked that
        /// CodGrCli is not yet in the table; only the first database error is copied into Erros.
        /// </summary>
        public bool Incluir(string Banco)
        {
            Erros.Clear();
            if (Validar("add", Banco) == false) { 
                return false; 
            }else { 
                Sql = "INSERT INTO ldp_gr_cli (CodGrCli,Descricao,Portador)      VALUES            (@CodGrCli,@Descricao,@Portador) ";
                 dbAcess.addParam("@CodGrCli",CodGrCli);
   dbAcess.addParam("@Descricao",Descricao);
   dbAcess.addParam("@Portador",Portador);
   dbAcess.execQueryUpdate(Sql, Banco);
                if (dbAcess.Erros.Count > 0) { 
                     Erros.Add("GrCli.Incluir: "+dbAcess.Erros[0].ToString()); 
                    return false;
                }else{ 
                    return true;
                }
            }
        }

        /// <summary>
        /// Updates Descricao and Portador of the row keyed by CodGrCli. Validar("mod") refuses
        /// unless a previous Localizar left at least one row in DsGrCli, so the row must have been
        /// found first.
        /// </summary>
        public bool Modificar(string Banco)
        {			
            Erros.Clear();
            if (Validar("mod", Banco) == false) { 
                return false; 
            }else { 
                 Sql = "UPDATE ldp_gr_cli SET Descricao=@Descricao,Portador=@Portador  WHERE CodGrCli=@CodGrCli ";
                 dbAcess.addParam("@CodGrCli",CodGrCli);
   dbAcess.addParam("@Descricao",Descricao);
   dbAcess.addParam("@Portador",Portador);
   dbAcess.execQueryUpdate(Sql, Banco);
                if (dbAcess.Erros.Count > 0) { 
                     Erros.Add("GrCli.Modificar: "+dbAcess.Erros[0].ToString()); 
                    return false;
                }else{ 
                    return true;
                }
            }
        }

        /// <summary>
        /// Validar performs no check for "del", so only a database error makes this return false.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (Validar("del", Banco) == false) { 
                return false; 
            }else { 
                 Sql = " DELETE FROM ldp_gr_cli  WHERE  CodGrCli=@CodGrCli";
                dbAcess.addParam("@CodGrCli",CodGrCli);
                dbAcess.execQueryUpdate(Sql, Banco);
                if (dbAcess.Erros.Count > 0) { 
                     Erros.Add("GrCli.Excluir: "+dbAcess.Erros[0].ToString()); 
                    return false;
                }else{ 
                    return true;
                }
            }
        }

        #endregion

        // ************************************* //
        // Descricao: Valida os campos da tabela //
        // ************************************* //
        private bool Validar(string Status, string Banco)
        {
            // Status selects the check: "mod" needs the DataSet filled by Localizar, "add" queries
            // for an existing CodGrCli, and any other value, such as "del", passes.
            Erros.Clear();
            DataSet DsExistente;
            if (Status == "mod")
            {
                if (DsGrCli.Tables.Count == 0)
                {
                    Erros.Add("GrCli.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsGrCli.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("GrCli.Validar: GrCli nao encontrado");
                    return false;
                }
            }
            if (Status == "add")
            {
                DsExistente = new DataSet();
                // CodGrCli is an int, so it is written into the text unquoted; for example, 42
                // gives WHERE CodGrCli=42.
                Sql = "SELECT CodGrCli FROM ldp_gr_cli  WHERE CodGrCli=" + CodGrCli.ToString() + " ";
                DsExistente = dbAcess.execSql(Sql, Banco);
                // Every database error is copied here, while the public methods keep only the
                // first.
                if (dbAcess.Erros.Count > 0) { Erros.AddRange(dbAcess.Erros); return false; }
                if (DsExistente.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("GrCli.Validar: GrCli ja cadastrado"); return false;
                }
            }
            return true;
        }

        // ************************************* //
        // Descricao: Localiza os registros da Classe //
        // ************************************* //
        public bool Localizar(string Banco)
        {
            DsGrCli.Clear();
            Erros.Clear();
            Sql = "SELECT * FROM ldp_gr_cli  WHERE CodGrCli=" + CodGrCli.ToString() + " ";
            DsGrCli = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0) { 
                Erros.Add("GrCli.Localizar: "+dbAcess.Erros[0].ToString()); 
                return false;
            }else{ 
                // CarregaAtributos reports a query that returns no row as a failure, so false
                // means either a database error or a missing record.
                if(CarregaAtributos() == false){
                    return false;
                }else{ 
                    return true;
                }
            }
        }

        /// <summary>
        /// Applies one fixed-width record: characters 0-8 are CodGrCli, 9-58 are Descricao (50) and
        /// 59-63 are Portador (5), so Dados needs at least 64 characters. Operacao "D" deletes;
        /// otherwise the row is inserted or updated, depending on whether it already exists.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool JaExiste =  false;
			// A Dados shorter than 9 characters is recorded in Erro.
			try
			{
				CodGrCli =	Funcoes.getInt(drDados["Dados"].ToString().Substring(0,9));
			}
			catch(Exception e) { Erro.Clear(); Erro.Add("GrCli.IncluiDados: " +e.Message.ToString()); return false; }
			
			// Deletion only needs the key, so the rest of Dados is not parsed.
			if (drDados["Operacao"].ToString() == "D")
			{
				if (Excluir(Banco) == false) { return false; }
				else{ return true; }
			}
            // This must run before the fields are parsed, because on success CarregaAtributos
            // overwrites Descricao and Portador with the stored values. It also fills DsGrCli,
            // which Modificar requires. A failed lookup leaves messages in Erros, but Incluir and
            // Modificar clear them.
            if (Localizar(Banco) == true)
            {
                JaExiste = true;
            }
           
			try
			{
// Substring throws when Dados is shorter than the requested range. For example, a 60-character
// Dados fails at Substring(59,5), and the exception text is added to Erro.
Descricao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(9,50));
Portador = Funcoes.getInt(drDados["Dados"].ToString().Substring(59,5));
}
			catch(Exception e) { Erro.Add("GrCli.IncluiDados: " +e.Message.ToString()); return false; }
            
            if (JaExiste != true) {
                if (Incluir(Banco) == false) { return false; }
            }
            else{
                if (Modificar(Banco) == false) { return false; }
            }
			
	        return true;
        }

        #region Atributos da Tabela

        private string Sql = "";
        private DbAcesso dbAcess = new DbAcesso();
        private DataSet DsGrCli = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();

        private int _CodGrCli = 0;
        public int CodGrCli
        {
			get
			{
				return this._CodGrCli;
			}
            set
            {
                this._CodGrCli = value;
            }
		}

        private string _Descricao = "";
        public string Descricao
		{
			get
			{
				return this._Descricao;
			}
            set
            {
                this._Descricao = value;
            }
		}

        private int _Portador = 0;
        public int Portador
        {
			get
			{
				return this._Portador;
			}
            set
            {
                this._Portador = value;
            }
		}

		public ArrayList Erro
		{
			get
			{
                return Erros;
			}
            set
            {
                Erros = value;
            }
        }

        #endregion

        #region Metodos do Objeto

        /// <summary>
        /// Copies only the first row of the result into the properties; a missing table or an empty
        /// table is reported as no record found.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsGrCli.Tables.Count == 0) { Erros.Add("GrCli.CarregaAtributos: Nenhum registro foi encontrado"); return false; }
            if (DsGrCli.Tables[0].Rows.Count == 0) { Erros.Add("GrCli.CarregaAtributos: Nenhum registro foi encontrado"); return false; }
            try
            {
			CodGrCli = Funcoes.getInt(DsGrCli.Tables[0].Rows[0]["CodGrCli"]);
			Descricao = Funcoes.getString(DsGrCli.Tables[0].Rows[0]["Descricao"]);
			Portador = Funcoes.getInt(DsGrCli.Tables[0].Rows[0]["Portador"]);
}
			catch(Exception e){ Erros.Add("GrCli.CarregaAtributos: " + e.Message);  return false; }
            return true;
        }

        #endregion Metodos do Objeto
    }
}
