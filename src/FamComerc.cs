/*
 * Keeps one row of the ldp_fam_comerc table in memory, keyed by the text code FmCodCom, and writes
 * it back through DbAcesso to the database named by Banco. Every public method except IncluiDados
 * clears the shared error list first, and each signals failure by returning false or null with
 * messages left in Erro. Localizar loads the row into DsFamComerc and copies its columns into the
 * properties, and Modificar will not run until that DataSet holds a row. IncluiDados uses one
 * fixed-width import line to choose between delete, insert and update.
 */
using System;
using System.Collections;
using System.Data;
using Util;
using dba;




	namespace Tabelas		
	{
   	 public class FamComerc
	 {

	    private String Sql = "";
        private DbAcesso dbAcess = new DbAcesso();
        private DataSet DsFamComerc = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();

        private String _FmCodCom = "";
		private String _Descricao = "";

		public bool Incluir(string Banco)
		{  
            Erros.Clear();
										
			// Validar with "add" first queries for the same FmCodCom, so a duplicate code fails
			// here with a message instead of reaching the INSERT.
			if (!Validar("add",Banco)) 
				return false;				
			
			Sql  = "INSERT INTO ldp_fam_comerc (FmCodCom,Descricao) ";
			Sql += "     VALUES              (@FmCodCom,@Descricao) ";

			dbAcess.addParam("@FmCodCom",FmCodCom);
			dbAcess.addParam("@Descricao",Descricao);
			
			dbAcess.execQueryUpdate(Sql,Banco);
			// DbAcesso reports failures through its own list rather than by throwing, so only its
			// first message is copied, prefixed with the method name.
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("FamComerc.Incluir: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
		}  

		public bool Modificar(string Banco)
		{ 
            Erros.Clear();
			
			if (!Validar("mod",Banco)) 
				return false;
									
			Sql  = "UPDATE ldp_fam_comerc SET Descricao=@Descricao ";
			Sql += " WHERE FmCodCom=@FmCodCom ";

			dbAcess.addParam("@FmCodCom",FmCodCom);
			dbAcess.addParam("@Descricao",Descricao);
						
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("FamComerc.Modificar: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
        }  

		public bool Excluir(string Banco)
		{ 
            Erros.Clear();
			
			// Validar passes "del" without any check, so a code with no stored row still reaches
			// the DELETE.
			if (!Validar("del",Banco)) 
				return false;
									
			Sql  = " DELETE FROM ldp_fam_comerc ";
			Sql += " WHERE  FmCodCom=@FmCodCom";

			dbAcess.addParam("@FmCodCom",FmCodCom);
						
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("FamComerc.Excluir: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
        }  

        /// <summary>
        /// Status selects the check: "mod" needs a loaded row in DsFamComerc, "add" needs the code
        /// to be absent from the table, and any other value passes. Unlike the callers, this method
        /// copies every DbAcesso message, not only the first.
        /// </summary>
        private bool Validar(String Status, String Banco)
		{
            
            Erros.Clear();


            DataSet dsTemp;

            if (Status == "mod")
			{ 
				if(DsFamComerc.Tables.Count == 0) 
				{
					Erros.Add("FamComerc.Validar: O Metodo Localizar deve ser executado antes do Modificar");							
					return false;   	
		   		}

				if(DsFamComerc.Tables[0].Rows.Count == 0) 
				{
					Erros.Add("FamComerc.Validar: FamComerc nao encontrado");
					return false;   	
		   		}	
				
			}

			if (Status == "add")
			{ 
				dsTemp = new DataSet();
				
				Sql  = "SELECT FmCodCom FROM ldp_fam_comerc ";
                Sql += " WHERE FmCodCom='" + EscapaTexto(FmCodCom) + "' ";

                dsTemp = dbAcess.execSql(Sql, Banco);
				if(dbAcess.Erros.Count > 0) 
				{
					Erros.AddRange(dbAcess.Erros);   	
					return false;   	
		   		}

				if(dsTemp.Tables[0].Rows.Count > 0) 
				{
					Erros.Add("FamComerc.Validar: FamComerc ja cadastrado");
					return false;   	
		   		}			
			}
			
			return true;


		}  
		
		public DataSet Pesquisa(string codFamComerc, string Banco)
		{
										
			Erros.Clear();
			
			Sql  = "SELECT * FROM ldp_fam_comerc ";
			Sql += " WHERE FmCodCom='"+EscapaTexto(codFamComerc)+"' ";

            // The result replaces DsFamComerc, so a Pesquisa that finds the row also satisfies the
            // Modificar check, although it loads nothing into the properties.
            DsFamComerc = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("FamComerc.Pesquisar: "+dbAcess.Erros[0].ToString());							
				return null;
			}	
			
			return DsFamComerc;
		}

		public bool Localizar(string Banco)
		{
										
			DsFamComerc = new DataSet();
			Erros.Clear();
			
			Sql  = "SELECT * FROM ldp_fam_comerc ";
			Sql += " WHERE FmCodCom='" + EscapaTexto(FmCodCom) + "' ";

			DsFamComerc = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("FamComerc.Localizar: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			// CarregaAtributos fails when the query returned no row, so false here also means the
			// code is not stored, which IncluiDados uses to choose an insert.
			if(!CarregaAtributos())
				return false;

			return true;
		}

		public bool IncluiDados(DataRow drDados,string Banco)
		{
			bool modifica = false;


			// Read before the operation test because a delete uses only the key; fewer than 8
			// characters is reported in Erro.
			try
			{
				this.FmCodCom = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0, 8));
			}
			catch (Exception e)
			{
				Erro.Clear();
				Erro.Add("FamComerc.IncluiDados: "+e.Message.ToString());
				return false;
			}
			
			if(drDados["Operacao"].ToString() == "D")
			{
				if(!Excluir(Banco))
					return false;	
								
				return true;
			}
			
			// Localizar runs before Descricao is read from the line because CarregaAtributos
			// overwrites the properties with the stored values. In the other order, the update
			// would write the old description back.
			if(Localizar(Banco))
				modifica = true;

			try
			{
				// Characters 8 to 37 hold the description, so the line needs at least 38
				// characters. Erro is not cleared here, so a not-found message from Localizar can
				// come before this one.
				this.Descricao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(8, 30));
			} 
			catch (Exception e) 
			{
				Erro.Add("FamComerc.IncluiDados: "+e.Message.ToString());							
				return false;   
			};			


			if(!modifica)
			{
				if(!Incluir(Banco))
					return false;
			}
			else
			{
				if(!Modificar(Banco))
					return false;
			}

				return true;
		}

		public String FmCodCom
		{
			get
			{ 
				 return _FmCodCom;
			}  

			set
			{ 
				_FmCodCom = value;
			}  
		} 

		public String Descricao
		{
			get
			{ 
				 return _Descricao;
			}  

			set
			{ 
				_Descricao = value;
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


		private bool CarregaAtributos()
		{

			if(DsFamComerc.Tables.Count == 0) 
			{
				Erros.Add("FamComerc.CarregaAtributos: Nenhum registro foi encontrado");											
				return false; 
			}

			if(DsFamComerc.Tables[0].Rows.Count == 0) 
			{
				Erros.Add("FamComerc.CarregaAtributos: Nenhum registro foi encontrado");											
				return false; 
			}
			
			try 
			{

                FmCodCom = Funcoes.getString(DsFamComerc.Tables[0].Rows[0]["FmCodCom"]);				
                Descricao = Funcoes.getString(DsFamComerc.Tables[0].Rows[0]["Descricao"]);				

			} 
			catch (Exception e) 
			{
				Erros.Add("FamComerc.CarregaAtributos: "+e.Message);											
				return false; 
			}
				
			return true;
			
		}

		/// <summary>
		/// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. A'B
		/// becomes A''B. Null becomes an empty string, so the query compares against ''.
		/// </summary>
		private static String EscapaTexto(String valor)
		{
			if (valor == null)
				return "";

			return valor.Replace("'", "''");
		}

		}
	}
